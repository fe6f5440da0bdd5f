/*
 * Plain data classes that the REST services serialize into the data part of their JSON answers;
 * with public fields and no attributes, each JSON key is the field name as written. Lists nest: a
 * faculty carries its majors, a province its cities, and each city its area names.
 */
using System.Collections.Generic;

namespace RegistrationSystem.REST.Common
{
    // The items that the services answer with.

    public class CollegeNameItem
    {
        public int id;
        public string name;
    }

    public class CollegeWeChatItem
    {
        public string name;
        public string weixin;
        public string wechatimg;
        public string wechaturl;
    }

    public class CollegeFacultyItem
    {
        public int id;
        public string name;
        public List<CollegeMajorItem> majorlist;
    }

    public class CollegeMajorItem
    {
        public int majorid;
        public string majorname;
    }

    public class CollegeQuestionItem
    {
        public int id;
        public string question;
    }

    public class CollegeRegisterInfoItem
    {
        /// <summary>
        /// Each field holds an int for a registration field rather than the field's value; the
        /// collegeinfo test reads name and phone as 1 and studentcode and captain as 0.
        /// </summary>
        public int name;
        public int studentcode;
        public int phone;
        public int qq;
        public int weixin;
        public int email;
        public int cardid;
        public int area;
        public int highschool;
        public int captain;
    }

    public class ProvinceItem
    {
        public string name;
        public List<CityItem> city;
    }

    public class CityItem
    {
        public string name;
        public List<string> area;
    }

    public class VolunteerItem
    {
        public int volunteerid;
    }

    public class ResponseIntItem
    {
        public int results;
    }

    public class ResponseItem
    {
        public string results;
    }

    public class TeammateItem
    {
        public string logo;
        public string name;
        public int isCaptain;
        public string weixin;
        public string phone;
        public string cardstr;
        public int status;
    }

    public class TeamItem
    {
        public string logo;
        public string name;
        public string weixin;
        public string phone;
        public string cardstr;
        public string schoolname;
    }

    public class DivideCash
    {
        /// <summary>
        /// The amount is decimal, so it keeps exact cents in JSON rather than binary floating
        /// point.
        /// </summary>
        public decimal money;
        public string desc;
        public List<DivideCashItem> results;
    }

    public class DivideCashItem
    {
        public int id;
        public decimal money;
        public string desc;
    }

    /// <summary>
    /// The WeChat API's answer to a token request.
    /// </summary>
    public class WXAccessTokenItem
    {
        public string access_token;
        public string errcode;
        public string errmsg;
    }
}
