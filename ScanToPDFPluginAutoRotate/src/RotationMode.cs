using System;

namespace ScanToPDF.Plugin.AutoRotate
{
   /// <summary>Different rotation return modes.</summary>
   [Flags]
   public enum RotationMode
   {
      /// <summary>Return no rotation.</summary>
      None = 0x00,

      /// <summary>Return a rotation only if the picture orientation is portrait.</summary>
      RotatePortrait = 0x01,

      /// <summary>Return a rotation only if the picture orientation is landscape.</summary>
      RotateLandscape = 0x02,

      /// <summary>Return a rotation for portrait and landscape modes.</summary>
      RotateAll = RotatePortrait | RotateLandscape
   }
}
