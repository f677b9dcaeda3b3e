/*
 * Shows a local help page: the constructor checks once whether the file exists in the current
 * directory, and showhelp loads it into the frame and shows the window only if it did.
 */
using System;
using System.Windows;
using System.Windows.Controls;
namespace WpfApplication1
{
    /// <summary>
    /// window2.xaml 的交互逻辑
    /// </summary>

    public partial class Window2 : Window
    {
        private Uri HelpUri;
        private bool HelpExist;

        public Window2()
        {
            InitializeComponent();
            // Uses the process's working directory at construction time, not the executable's
            // folder.
            String FileName = System.IO.Directory.GetCurrentDirectory();
            FileName += "\\sCalcHelp.html";
            if (System.IO.File.Exists(FileName))
            {
                HelpExist = true;
            }
            else
            {
                HelpExist = false;
            }
            HelpUri = new Uri(FileName);
        }

        public bool showhelp()
        {
            if (HelpExist)
            {
                frame1.Source = HelpUri;
                Show();
                return true;
            }
            else
            {
                // The file is not rechecked here; the window stays hidden.
                return false;
            }
        }
    }
}
