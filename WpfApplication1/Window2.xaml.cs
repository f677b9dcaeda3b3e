/*
 * Finds sCalcHelp.html in the current working directory at construction and, when showhelp is
 * called, loads it into frame1 and shows the window if the file existed.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace WpfApplication1
{
    public partial class Window2 : Window
    {

        Uri HelpUri;
        bool HelpExist;
        public Window2()
        {
            InitializeComponent();
            string startuppath = System.IO.Directory.GetCurrentDirectory();
            startuppath += "\\sCalcHelp.html";
            if (System.IO.File.Exists(startuppath))
            {
                HelpExist = true;
            }
            else
            {
                HelpExist = false;
            }
            HelpUri = new Uri(startuppath);

        }
        public bool showhelp()
        {
            // Existence was checked once in the constructor, so a file added or removed later is
            // not noticed.
            if (HelpExist == true)
            {
                this.frame1.Source = HelpUri;
                this.Show();
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
