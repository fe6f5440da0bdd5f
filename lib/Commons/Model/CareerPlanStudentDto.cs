/*
 * Data holder with an area name and a creation timestamp.
 */
using System;

namespace Commons.Model
{
    public class CareerPlanStudentDto
    {
        public string AreaName { get; set; }
        public DateTime CreateDate { get; set; }
    }
}
