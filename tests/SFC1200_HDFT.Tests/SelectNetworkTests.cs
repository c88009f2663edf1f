/*
 * Checks both SelectNetwork constructors. With StNetInform entries, OK gives the chosen entry's
 * MAC in c_strNetMac; with bare names, it gives the chosen name in c_strNetName. In both cases
 * DialogResult is OK.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SFC1200_HDFT;
using Xunit;

public class SelectNetworkTests
{
    [Fact]
    public void OkGivesTheMacOfTheChosenName()
    {
        List<StNetInform> list = new List<StNetInform> {
            new StNetInform { strNetName = "eth0", strMac = "02:00:00:00:00:01" },
            new StNetInform { strNetName = "eth1", strMac = "02:00:00:00:00:02" } };
        using (SelectNetwork form = new SelectNetwork(list))
        {
            // The form is shown first because PerformClick raises Click only when the button can
            // be selected, which needs it visible.
            form.Show();
            ((ListBox)form.Controls["listNetwork"]).SelectedIndex = 1;
            ((Button)form.Controls["btnOK"]).PerformClick();

            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal("02:00:00:00:00:02", form.c_strNetMac);
        }
    }

    [Fact]
    public void OkGivesTheChosenNameWhenOnlyNamesAreListed()
    {
        using (SelectNetwork form = new SelectNetwork(new List<string> { "eth0", "eth1" }))
        {
            form.Show();
            ((ListBox)form.Controls["listNetwork"]).SelectedIndex = 1;
            ((Button)form.Controls["btnOK"]).PerformClick();

            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal("eth1", form.c_strNetName);
        }
    }
}
