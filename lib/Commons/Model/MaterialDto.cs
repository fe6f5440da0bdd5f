/*
 * One shop_Material row: a titled file path tied to a college, with sort order and status.
 */
using System;

namespace Commons.Model
{
    public class MaterialDto
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public string PathUrl { get; set; }
        public int CollegeID { get; set; }
        public string Remarks { get; set; }
        public int Sort { get; set; }
        public int Status { get; set; }
        public DateTime CreateDate { get; set; }
    }
}
