/*
 * Holds one stored-procedure parameter read by Sproc; Type stores the numeric COLUMN_TYPE,
 * compared against Types values 0 to 5.
 */
using System;

namespace SPROCFunctions
{
    public class Param
    {
        public string Name;
        public int Type;
        public string DataType;
        public int Length;
        public enum Types
        {
            SQL_PARAM_TYPE_UNKNOWN,
            SQL_PARAM_TYPE_INPUT,
            SQL_PARAM_TYPE_OUTPUT,
            SQL_RESULT_COL,
            SQL_PARAM_OUTPUT,
            SQL_RETURN_VALUE,
        }
    }
}
