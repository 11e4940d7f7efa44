/*
 * Constructs Form1 directly and checks that the designer-made controls the program writes to exist
 * in the expected shape: the tab order, the device grid's column count and types, the alarm and
 * mail grids, a nested group box and a read-only text box.
 */
using System.Windows.Forms;
using Xunit;

namespace deneme.Tests
{
    public class BuildTests
    {
        [Fact]
        public void MainWindowHoldsTheControlsTheCodeWritesTo()
        {
            using (var form = new Form1())
            {
                var tabs = form.Get<TabControl>("tabControl1");
                Assert.Equal(4, tabs.TabPages.Count);
                Assert.Same(tabs.TabPages[3], form.Get<TabPage>("tabPage3"));

                var devices = form.Get<DataGridView>("dataGridView1");
                // Other tests read cells 1, 5, 9 and 13 of this grid by position.
                Assert.Equal(17, devices.Columns.Count);
                Assert.IsType<DataGridViewImageColumn>(devices.Columns[2]);
                Assert.False(devices.AllowUserToAddRows);
                Assert.Same(form.Get<TabPage>("tabPage1"), devices.Parent);

                var alarms = form.Get<DataGridView>("dataGridView5");
                Assert.IsType<DataGridViewButtonColumn>(alarms.Columns[10]);
                Assert.IsType<DataGridViewCheckBoxColumn>(alarms.Columns[4]);
                Assert.Equal(6, form.Get<DataGridView>("DgMail").Columns.Count);
                Assert.Same(form.Get<GroupBox>("groupBox11"), form.Get<GroupBox>("groupBox12").Parent);
                Assert.True(form.Get<TextBox>("textBox53").ReadOnly);
            }
        }
    }
}
