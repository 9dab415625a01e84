using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using Vallator.Capture;

namespace Vallator.Twain
{
    /// <summary>
    /// A TWAIN data source, identified by its product name: reports its capabilities, and scans with the given settings.
    /// </summary>
    public class TwainDevice : CaptureDevice
    {
        public TwainDevice(string productName)
            : base(ImageCaptureEngine.Twain, productName, productName)
        {
        }

        public override bool GetCaptureDeviceCapabilities(out ICaptureDeviceCapabilities captureDeviceCapabilities)
        {
            captureDeviceCapabilities = null;
            try
            {
                using (TwainSession session = TWAINManager.OpenSession())
                {
                    session.OpenSource(DeviceId);
                    captureDeviceCapabilities = new TwainDeviceCapabilities(session);
                    return true;
                }
            }
            catch (TwainException)
            {
                return false;
            }
        }

        // Opens the source, sets the capabilities from the settings, enables it (MSG_ENABLEDS, ShowUI as asked) and yields the
        // pages as the source transfers them; the session is closed when the enumeration ends or is disposed.
        public override IEnumerable<Bitmap> Acquire(CaptureDeviceSettings settings, bool showDeviceUI, CancellationToken cancellationToken)
        {
            if (settings == null)
                throw new ArgumentNullException("settings");
            using (TwainSession session = TWAINManager.OpenSession())
            {
                session.OpenSource(DeviceId);
                ApplySettings(session, settings);
                session.EnableSource(showDeviceUI, TWAINManager.ParentWindow);
                if (!session.WaitForTransferReady(cancellationToken))
                    yield break;
                int pending = -1;
                while (pending != 0)
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        session.ResetTransfers();
                        yield break;
                    }
                    TwImageInfo info = session.GetImageInfo();
                    Bitmap bitmap;
                    TwRC rc = session.TransferNativeImage(out bitmap);
                    pending = session.EndTransfer();
                    // With its window kept open, the source gives the pages of the next scan until the user closes it.
                    if (pending == 0 && showDeviceUI && KeepDeviceUIOpen && session.WaitForTransferReady(cancellationToken))
                        pending = -1;
                    if (rc != TwRC.TWRC_XFERDONE || bitmap == null)
                        continue;
                    float xResolution = info.XResolution.ToFloat(), yResolution = info.YResolution.ToFloat();
                    if (xResolution > 0F && yResolution > 0F)
                        bitmap.SetResolution(xResolution, yResolution);
                    yield return bitmap;
                }
            }
        }

        // Pixel type, units and resolution must be taken; the rest is set where the source offers it.
        private static void ApplySettings(TwainSession session, CaptureDeviceSettings settings)
        {
            session.SetCapability(TwCap.ICAP_XFERMECH, TwTY.TWTY_UINT16, 0F);
            Require(session, "ICAP_UNITS", session.SetCapability(TwCap.ICAP_UNITS, TwTY.TWTY_UINT16, (float)TwUN.TWUN_INCHES));
            Require(session, "ICAP_PIXELTYPE", session.SetCapability(TwCap.ICAP_PIXELTYPE, TwTY.TWTY_UINT16, (float)settings.PixelType));
            Require(session, "ICAP_XRESOLUTION", session.SetCapability(TwCap.ICAP_XRESOLUTION, TwTY.TWTY_FIX32, settings.Resolution));
            Require(session, "ICAP_YRESOLUTION", session.SetCapability(TwCap.ICAP_YRESOLUTION, TwTY.TWTY_FIX32, settings.Resolution));
            session.SetCapability(TwCap.CAP_XFERCOUNT, TwTY.TWTY_INT16, -1F);
            if (session.SetCapability(TwCap.CAP_FEEDERENABLED, TwTY.TWTY_BOOL, settings.UseADF ? 1F : 0F) && settings.UseADF)
                session.SetCapability(TwCap.CAP_AUTOFEED, TwTY.TWTY_BOOL, settings.UseAutoFeed ? 1F : 0F);
            session.SetCapability(TwCap.CAP_DUPLEXENABLED, TwTY.TWTY_BOOL, settings.EnableDuplex ? 1F : 0F);
            session.SetCapability(TwCap.CAP_INDICATORS, TwTY.TWTY_BOOL, settings.ShowCaptureProgress ? 1F : 0F);
            if (settings.PaperSize != TwSS.TWSS_NONE)
                session.SetCapability(TwCap.ICAP_SUPPORTEDSIZES, TwTY.TWTY_UINT16, (float)settings.PaperSize);
            else if (settings.CustomScanSize != null)
                session.SetImageLayout(settings.CustomScanSize.GetCoordinates(TwUN.TWUN_INCHES));
            session.SetCapability(TwCap.ICAP_ORIENTATION, TwTY.TWTY_UINT16, (float)settings.ScanOrientation);
            if (session.SetCapability(TwCap.ICAP_AUTOBRIGHT, TwTY.TWTY_BOOL, settings.AutoBrightness ? 1F : 0F) && settings.AutoBrightness)
                return;
            session.SetCapability(TwCap.ICAP_BRIGHTNESS, TwTY.TWTY_FIX32, settings.Brightness);
            session.SetCapability(TwCap.ICAP_CONTRAST, TwTY.TWTY_FIX32, settings.Contrast);
            if (settings.PixelType == TwPT.TWPT_BW)
                session.SetCapability(TwCap.ICAP_THRESHOLD, TwTY.TWTY_FIX32, settings.Threshold);
        }

        private static void Require(TwainSession session, string capability, bool taken)
        {
            if (!taken)
                throw new TwainException("DG_CONTROL/DAT_CAPABILITY/MSG_SET " + capability, session.LastReturnCode, session.LastConditionCode);
        }
    }
}
