using System;

namespace Vallator.Twain
{
    /// <summary>
    /// A TWAIN operation failed: the triplet, its return code and the condition code the DSM or source reported.
    /// </summary>
    public class TwainException : Exception
    {
        public TwainException(string operation, TwRC returnCode, TWCC conditionCode)
            : base(string.Format("TWAIN {0} failed: {1} ({2})", operation, returnCode, conditionCode))
        {
            Operation = operation;
            ReturnCode = returnCode;
            ConditionCode = conditionCode;
        }

        public string Operation { get; private set; }
        public TwRC ReturnCode { get; private set; }
        public TWCC ConditionCode { get; private set; }
    }
}
