/*
 * About dialog whose label, OK button and title come from InitializeComponent.
 */
using System;
using System.Windows.Forms;

namespace SC2_Localizer
{
    public partial class AboutMe1 : Form
    {
        public AboutMe1()
        {
            InitializeComponent();
        }
    }
}
