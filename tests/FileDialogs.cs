using System.Linq;
using System.Windows.Forms;

namespace RobowiiL.Tests
{
    /// <summary>Answers the file dialog of Windows Forms as a user would: a file name, then Save or Open.</summary>
    static class FileDialogs
    {
        public static bool Answer(Form dialog, string path)
        {
            ComboBox fileName = Harness.AllControls(dialog).OfType<ComboBox>()
                .FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox));
            Button accept = Harness.AllControls(dialog).OfType<Button>().FirstOrDefault(b => b.Text == "Save" || b.Text == "Open");
            if (fileName == null || accept == null)
                return false;
            fileName.Text = path;
            accept.PerformClick();
            return true;
        }
    }
}
