/*
 * Starts the main window with FakeReader left unplugged. Expects the status label to read
 * DeviceNotFound and the first item of the menu strip to be disabled, so no tool can be opened
 * without a reader.
 */
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Views;
using Xunit;

namespace Ralsaza.RegistreraConfig.Tests
{
    [Collection(ReaderCollection.Name)]
    public class MainFormTests
    {
        [Fact]
        public void StartWithoutReaderSaysNotConnectedAndLocksTools()
        {
            using (var reader = new FakeReader(null))
            {
                var form = reader.StartMainForm();
                Assert.Equal(Resources.StatusMessages.DeviceNotFound, form.Controls.Find("lblStatus", true)[0].Text);
                Assert.False(((MenuStrip)form.Controls.Find("menuStrip1", true)[0]).Items[0].Enabled);
            }
        }
    }
}
