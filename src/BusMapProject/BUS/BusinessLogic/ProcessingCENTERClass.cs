/*
 * Static helpers that save a connection line through DA and then refresh
 * ProcessingROUTEClass.linelist, plus string checks for form input.
 */
using System.Text.RegularExpressions;
using BusMapProject.BUS.DataAccess;

using BusMapProject.BUS.DataTransferObject;
namespace BusMapProject.BUS.BusinessLogic
{
    class ProcessingCENTERClass
    {
        public static string updateLine(BUSLineDTO input)
        { 
            DA dalc = new DA();
            bool result = dalc.UpdateLine(input);
            // The cached line list is reloaded whether or not the update succeeded; addLine does
            // the same after an insert.
            ProcessingROUTEClass.linelist = ProcessingROUTEClass.loadLineall();
            if(result==true)
                return "Sucess";
            return "Fail";
        }
        public static string addLine(BUSLineDTO input)
        {
            DA dalc = new DA();
            bool result = dalc.InsertLine(input);
            ProcessingROUTEClass.linelist = ProcessingROUTEClass.loadLineall();
            if (result == true)
                return "Add line sucess";
            return "Add line fail";
        }
        public static bool CheckInputValue(string input, int number)
        {
            // True only when strictly longer: with number 3, "abc" gives false and "abcd" gives
            // true.
            if (input.Length > number)
                return true;
            return false;
        }
        public static bool isAlphabetic(string input)
        {
            // Accepts only ASCII letters and underscores, with at least one character, so "" and
            // "a b" fail.
            if (Regex.IsMatch(input, "^([a-zA-Z_]+)$") == false)
                return false;
            return true;
        }
        public static bool isNumberic(string input)
        {
            // Needs one or more ASCII digits; signs, decimal points and the empty string fail.
            if (Regex.IsMatch(input, "^([0-9]+)$") == false)
                return false;
            return true;
        }
        public static bool isFull(string input)
        {
            if (input.Length == 0)
                return false;
            return true;
        }
    }
}
