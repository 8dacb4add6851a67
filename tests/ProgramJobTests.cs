/*
 * Tests of the main window's own jobs, run on the test thread through Harness. Each test writes
 * default.ges and opens the window with Harness.Start, then acts through buttons, menus, modal
 * dialogs and remote report files. It checks the controls, the log or the files written, and ends
 * with Harness.Close, which also clears WIIMOTE_INPUT. Every test rewrites default.ges in the
 * working folder and may set the process-wide WIIMOTE_INPUT, so the tests rely on the
 * assembly-wide switch in Harness that turns off parallel runs.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RobowiiL.Tests
{
    /// <summary>The jobs of the main window with the Wii remote: start, About, training, browsing, files, recognition.</summary>
    public class ProgramJobTests
    {
        private static string[] LogLines(RoboMain form)
        {
            // Splits the log on line feeds and trims each line's end, so a line written with a
            // carriage return still matches the EndsWith checks below.
            return Harness.Log(form).Split('\n').Select(l => l.TrimEnd()).ToArray();
        }

        [Fact]
        public void StartLoadsTheModelsOfDefaultGesAndLeavesTrainingOff()
        {
            RoboMain form = Harness.Start(new Model("Avanti"), new Model("Shake"));
            // Two models in default.ges open the window with training off, and Forward is enabled
            // because a second model follows the first.
            Assert.False(form.training);
            Assert.False(Harness.Get<CheckBox>(form, "checkTraining").Checked);
            Assert.True(Harness.Get<Button>(form, "Forward").Enabled);
            Harness.Close(form);
        }

        [Fact]
        public void StartWithoutModelsSwitchesTrainingOn()
        {
            RoboMain form = Harness.Start();
            // An empty default.ges gives no models, so training is on from the start and Back is
            // disabled.
            Assert.True(form.training);
            Assert.True(Harness.Get<CheckBox>(form, "checkTraining").Checked);
            Assert.False(Harness.Get<Button>(form, "Back").Enabled);
            Harness.Close(form);
        }

        [Fact]
        public void AboutOpensFromTheInfoMenuAndOkClosesIt()
        {
            RoboMain form = Harness.Start();
            Form shown = null;
            // While Menu blocks in the About box, the WithDialog timer finds it; shown is kept so
            // that the title and the closed state can be checked after it returns.
            bool answered = Harness.WithDialog(() => Harness.Menu(form, "Info", "About"), dialog =>
            {
                shown = dialog;
                return Harness.Press(dialog, "OK");
            });
            Assert.True(answered);
            Assert.StartsWith("About", shown.Text);
            Assert.False(shown.Visible);
            Harness.Close(form);
        }

        [Fact]
        public void ConnectWiiConnectsTheRemoteAndDisconnectsOnTheSecondPress()
        {
            RoboMain form = Harness.Start();
            // Calibration only: 22 still reports with no button held.
            Harness.Reports(Harness.Calibration());
            Harness.Click(form, "ConnectWii");
            Assert.Equal("Disconnect", Harness.Get<Button>(form, "ConnectWii").Text);
            Assert.Contains("Motion Plus Initialized", Harness.Log(form));
            Harness.Click(form, "ConnectWii");
            Assert.Equal("ConnectWii", Harness.Get<Button>(form, "ConnectWii").Text);
            Harness.Close(form);
        }

        [Fact]
        public void TrainingRecordsAModelNamedAfterTheChosenGesture()
        {
            RoboMain form = Harness.Start();
            Harness.Get<ComboBox>(form, "ComboModel").Text = "Destra";
            // Gesture(2) holds A for one still report and 40 moving ones, then releases it; Play
            // waits for the next "end recording" in the log.
            Harness.Play(form, Harness.Gesture(2));
            Assert.Equal("Destra", Harness.Get<TextBox>(form, "GestureNameTB").Text);

            Harness.Menu(form, "File", "Save");
            Model model = Assert.Single(new Serializer().DeSerializeObject("default.ges").Models);
            Assert.Equal("Destra", model.GetName());
            // The baseline report is not stored: the first sample is the first moving report.
            Assert.Equal(1.0, model.GetYF()[0], 5);
            Assert.Equal(model.GetYF()[0], model.GetY(0), 5);
            Assert.NotEqual(0, model.GetX(125));
            Harness.Close(form);
        }

        [Fact]
        public void TrainingSwitchesFromTheCheckBoxAndTheFileMenu()
        {
            RoboMain form = Harness.Start();
            // Training is on after the empty start, so this menu item switches it off and the
            // check box follows.
            Harness.Menu(form, "File", "Training");
            Assert.False(form.training);
            Assert.False(Harness.Get<CheckBox>(form, "checkTraining").Checked);
            // Calls the protected OnClick by reflection instead of setting Checked; both the field
            // and the box turn back on.
            Harness.ClickCheckBox(form, "checkTraining");
            Assert.True(form.training);
            Assert.True(Harness.Get<CheckBox>(form, "checkTraining").Checked);
            Harness.Close(form);
        }

        [Fact]
        public void BackAndForwardBrowseTheModelsAndStopAtTheEnds()
        {
            RoboMain form = Harness.Start(new Model("Avanti"), new Model("Indietro"), new Model("Cerchio"));
            TextBox name = Harness.Get<TextBox>(form, "GestureNameTB");
            Harness.Click(form, "Forward");
            Assert.Equal("Indietro", name.Text);
            Harness.Click(form, "Forward");
            // The third Forward has no model after Cerchio, so Cerchio stays shown.
            Harness.Click(form, "Forward");
            Assert.Equal("Cerchio", name.Text);
            Harness.Click(form, "Back");
            Harness.Click(form, "Back");
            // Back from Cerchio reaches Avanti on the second press; the third press stays on the
            // first model.
            Harness.Click(form, "Back");
            Assert.Equal("Avanti", name.Text);
            Harness.Close(form);
        }

        [Fact]
        public void SaveAsAndOpenWriteAndReadGesFiles()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string saved = Path.Combine(folder, "saved.ges");
            string other = Path.Combine(folder, "other.ges");
            // other.ges is written directly through Serializer, so Open reads a known file with
            // two models.
            new Serializer().SerializeObject(other, new ObjectToSerialize { Models = new[] { new Model("Sinistra"), new Model("Quadrato") }.ToList() });

            RoboMain form = Harness.Start(new Model("Shake"));
            // FileDialogs.Answer types the full path into the file name box and presses Save.
            Assert.True(Harness.WithDialog(() => Harness.Menu(form, "File", "Save as"), dialog => FileDialogs.Answer(dialog, saved)));
            Assert.Equal("Shake", Assert.Single(new Serializer().DeSerializeObject(saved).Models).GetName());

            Assert.True(Harness.WithDialog(() => Harness.Menu(form, "File", "Open"), dialog => FileDialogs.Answer(dialog, other)));
            Harness.Click(form, "Forward");
            Assert.Equal("Quadrato", Harness.Get<TextBox>(form, "GestureNameTB").Text);

            // Cancel keeps the models in memory.
            Assert.True(Harness.WithDialog(() => Harness.Menu(form, "File", "Open"), dialog => Harness.Press(dialog, "Cancel")));
            // Back from Quadrato reaches Sinistra, so the list from other.ges is still loaded
            // after the cancelled Open.
            Harness.Click(form, "Back");
            Assert.Equal("Sinistra", Harness.Get<TextBox>(form, "GestureNameTB").Text);
            Harness.Close(form);
        }

        [Fact]
        public void RecognitionLogsTheMoveFoundByBothMethods()
        {
            RoboMain form = Harness.Start();
            // Trains wave 1 as Avanti and wave 3 as Indietro, three wobbling takes each, with
            // training on from the empty start.
            Harness.TrainTwoMoves(form);
            Harness.Menu(form, "File", "Training");
            // The clean wave 3 move has no wobble; two log lines must name Indietro, one of them
            // with a Test: prefix.
            Harness.Play(form, Harness.Gesture(3));
            Assert.Contains(LogLines(form), l => l.EndsWith(": Indietro"));
            Assert.Contains(LogLines(form), l => l.EndsWith(": Test:Indietro"));
            Harness.Close(form);
        }
    }
}
