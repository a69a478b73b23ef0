/*
 * Turns bitmaps embedded in the project resources into COM IPictureDisp pictures. Each public
 * static property passes one resource bitmap to getImage, which puts it into a 16x16, 24-bit
 * ImageList, takes it back out and converts it through Convert. No result is cached, so every
 * property read builds a new picture.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using stdole;
using YourAssistant4Outlook.Properties;


namespace YourAssistant4Outlook
{
    /// <summary>
    /// The class derives from AxHost only so that its static helpers can call AxHost's protected
    /// static GetIPictureDispFromPicture.
    /// </summary>
    public class ResourceImages : AxHost
    {
        /// <summary>
        /// The constructor is private, so no instance is ever created and the class is used only
        /// through its static members.
        /// </summary>
        private ResourceImages() : base(null) { }

        private static IPictureDisp Convert(Image image)
        {
            return (IPictureDisp)AxHost.GetIPictureDispFromPicture(image);
        }

        private static IPictureDisp getImage(Bitmap bitmap)
        {
            IPictureDisp icoObj = null;

            try
            {
                using (ImageList imgList = new ImageList())
                {
                    imgList.ColorDepth = ColorDepth.Depth24Bit;
                    imgList.TransparentColor = Color.Transparent;
                    // Reading Images[0] returns the image at this size, so a bitmap of any size
                    // comes back as 16x16.
                    imgList.ImageSize = new Size(16, 16);
                    imgList.Images.Add(bitmap);
                    // The conversion runs inside the using block, while the ImageList that
                    // supplies the image has not yet been disposed.
                    icoObj = Convert(imgList.Images[0]);
                }
            }
            catch (Exception e)
            {
                // On failure the message goes to the debug output and null is returned, so
                // callers get no icon.
                System.Diagnostics.Debug.WriteLine(e.Message);
            }

            return icoObj;
        }

        /// <summary>
        /// Each getter reads its resource bitmap and converts it anew, so two reads give two
        /// separate picture objects.
        /// </summary>
        public static stdole.IPictureDisp Sort
        {
            get
            { return getImage(global::YourAssistant4Outlook.Properties.Resources.publish); }
        }

        public static stdole.IPictureDisp Maintain
        {
            get
            { return getImage(global::YourAssistant4Outlook.Properties.Resources.customers); }
        }

        public static stdole.IPictureDisp Analyzer
        {
            get
            { return getImage(global::YourAssistant4Outlook.Properties.Resources.search); }
        }

        public static stdole.IPictureDisp AddSender
        {
            get
            { return getImage(global::YourAssistant4Outlook.Properties.Resources.plus); }
        }

        public static stdole.IPictureDisp Config
        {
            get
            { return getImage(global::YourAssistant4Outlook.Properties.Resources.config); }
        }

        public static stdole.IPictureDisp GoBack
        {
            get
            { return getImage(global::YourAssistant4Outlook.Properties.Resources.back); }
        }

        public static stdole.IPictureDisp GoForward
        {
            get
            { return getImage(global::YourAssistant4Outlook.Properties.Resources.forward); }
        }

        public static stdole.IPictureDisp GoSortFolder
        {
            get
            { return getImage(global::YourAssistant4Outlook.Properties.Resources.sort_folder); }
        }

        public static stdole.IPictureDisp GoArchive
        {
            get
            { return getImage(global::YourAssistant4Outlook.Properties.Resources.archive); }
        }

    }

}
