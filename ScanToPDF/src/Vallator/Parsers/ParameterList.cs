using System;
using System.Collections.Generic;
using System.Globalization;

namespace Vallator.Parsers
{
    /// <summary>
    /// The evaluated arguments of a function call; GetParameter and GetStringParameter count from 1 and give null past the end.
    /// </summary>
    public class ParameterList : List<Operand>
    {
        public object GetParameter(int position)
        {
            return position >= 1 && position <= Count ? this[position - 1].Value : null;
        }

        public string GetStringParameter(int position)
        {
            object value = GetParameter(position);
            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
