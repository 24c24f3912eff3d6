/*
 * Models the XML Enablement record of a schedule and the nested types it uses, all plain settable
 * data read and written by XmlSerializer. Execution times are free text in iBDailyInfo. That type
 * is reused both for daily entries and for each weekday's times in iBWeeklyInfo. Monthly data
 * combines a list of month numbers and a list of date numbers. No value is checked or normalized
 * here, so range rules belong to whoever reads or builds these objects.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TorriMex.iBolt.Classes
{
    [XmlRoot("Enablement")]
    public class iBFlowScheduler
    {
        int id;
        int operation;
        string name;
        string type;
        bool isStartUpCalc;
        int executeVal;
        List<iBDailyInfo> dailyInfo;
        List<iBWeeklyInfo> weeklyInfo;
        iBMonthlyInfo monthlyInfo;
        /// <summary>
        /// Backs Every, so the XML element is named Every rather than after this field.
        /// </summary>
        int everyIdelTime;

        public int ID
        {
            get { return id; }
            set { id = value; }
        }
        public int Operation
        {
            get { return operation; }
            set { operation = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string Type
        {
            get { return type; }
            set { type = value; }
        }
        /// <summary>
        /// Forces the lower-case element name isStartUpCalc, while the other properties keep their
        /// own names.
        /// </summary>
        [XmlElement("isStartUpCalc")]
        public bool IsStartUpCalc
        {
            get { return isStartUpCalc; }
            set { isStartUpCalc = value; }
        }
        public int ExecuteVal
        {
            get { return executeVal; }
            set { executeVal = value; }
        }

        /// <summary>
        /// These lists and MonthlyInfo stay null unless they are assigned or their element appears
        /// in the XML, so check before iterating.
        /// </summary>
        public List<iBDailyInfo> DailyInfo
        {
            get { return dailyInfo; }
            set { dailyInfo = value; }
        }
        public List<iBWeeklyInfo> WeeklyInfo
        {
            get { return weeklyInfo; }
            set { weeklyInfo = value; }
        }
        public iBMonthlyInfo MonthlyInfo
        {
            get { return monthlyInfo; }
            set { monthlyInfo = value; }
        }  
        public int Every
        {
            get { return everyIdelTime; }
            set { everyIdelTime = value; }
        }
    }

    
    [XmlRoot("DailyInfo")]
    public class iBDailyInfo
    {
        /// <summary>
        /// Held as a string; no time format is parsed or checked.
        /// </summary>
        string executeTimeVal;
        public string ExecuteTime
        {
            get { return executeTimeVal; }
            set { executeTimeVal = value; }
        }
    }
    [XmlRoot("WeeklyInfo")]
    public class iBWeeklyInfo
    {

        string weekDay;
        List<iBDailyInfo> executionTime;
        public string WeekDay
        {
            get { return weekDay; }
            set { weekDay = value; }
        }
        public List<iBDailyInfo> ExecutionTime
        {
            get { return executionTime; }
            set { executionTime = value; }
        }
    }

    [XmlRoot("MonthlyInfo")]
    public class iBMonthlyInfo
    {
        List<iBMonth> rowMonthList;
        List<iBDates> rowDatesList;

        public List<iBMonth> row_Month
        {
            get { return rowMonthList; }
            set { rowMonthList = value; }
        }
        public List<iBDates> row_Dates
        {
            get { return rowDatesList; }
            set { rowDatesList = value; }
        }
    }

    [XmlRoot("row_Month")]
    public class iBMonth 
    {
        /// <summary>
        /// Any int is accepted; no range is enforced.
        /// </summary>
        int month;
        public int Month
        {
            get { return month; }
            set { month = value;  }
        }
    }

    [XmlRoot("row_Dates")]
    public class iBDates
    {
        int date;
        /// <summary>
        /// Also unchecked, like Month.
        /// </summary>
        public int Date
        {
            get { return date; }
            set { date = value; }
        }
    }  
}
