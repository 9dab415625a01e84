using System;

namespace ScanToPDF.UI
{
    public enum ActivationKeyAdditionStatus
    {
        AlreadyExist,
        AlreadyUsedElsewhere,
        CannotVerifyWithServer,
        Empty,
        Invalid,
        OK,
    }
}
