/*
 * Options dialog whose locale list holds "Auto" at index 0, then MainForm.validLocales in order;
 * GetSelectedItem gives null while nothing is selected.
 */
using System;
using System.Windows.Forms;

namespace SC2_Localizer
{
    public partial class optionsForm : Form
    {
        public bool _wasOpened;

        public optionsForm()
        {
            InitializeComponent();
            localeBox.Items.Add("Auto");
            localeBox.Items.AddRange(MainForm.validLocales);
        }

        public string GetSelectedItem()
        {
            return (string)localeBox.SelectedItem;
        }

        public void SetSelectedItemByIndex(int index)
        {
            localeBox.SelectedIndex = index;
        }
    }
}
