/*
 * Shows a list of network names for the user to pick from. OK stores the chosen name, and the
 * matching MAC when the list was built from StNetInform entries, in public fields and sets
 * DialogResult.OK. Cancel sets DialogResult.Cancel. Callers read c_strNetName and c_strNetMac
 * after the form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SFC1200_HDFT
{
    public partial class SelectNetwork : Form
    {
        /// <summary>
        /// Empty unless the StNetInform constructor sets it; OK uses it to map the chosen name back
        /// to its MAC, so after the list-of-names constructor the MAC stays empty.
        /// </summary>
        List<StNetInform> c_listNet = new List<StNetInform>();

        /// <summary>
        /// Both stay empty until OK succeeds with a selection; Cancel leaves them unchanged.
        /// </summary>
        public String c_strNetName = "";
        public String c_strNetMac = "";

        public SelectNetwork()
        {
            InitializeComponent();
        }

        public SelectNetwork(List<String> listNetName)
        {
            InitializeComponent();
            int c = listNetName.Count;

            for (int i = 0; i < c; i++)
            {
                listNetwork.Items.Add(listNetName[i]);
            }
        }

        /// <summary>
        /// The list box shows names in the same order as the list, and the caller's list object is
        /// kept for the name-to-MAC lookup in OK.
        /// </summary>
        public SelectNetwork(List<StNetInform> listNetName)
        {
            InitializeComponent();
            int c = listNetName.Count;

            for (int i = 0; i < c; i++)
            {
                listNetwork.Items.Add(listNetName[i].strNetName);
            }
            c_listNet = listNetName;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With nothing selected, only a prompt is shown and DialogResult is not set, so the
            // form stays open.
            if (-1 != listNetwork.SelectedIndex)
            {
                c_strNetName = listNetwork.SelectedItem.ToString();

                int i, c = c_listNet.Count;
                // Matches by name, so if two entries share a name the last one's MAC wins.
                for (i = 0; i < c; i++)
                {
                    if(c_listNet[i].strNetName ==c_strNetName)
                    {
                        c_strNetMac = c_listNet[i].strMac;
                    }
                }


                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("네트워크를 선택해 주세요");
            }
        }

        private void btnCancle_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
