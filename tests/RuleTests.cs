/*
 * Tests the lower-level rules of the gesture program: resampling recorded samples onto 250 points,
 * nearest-model voting in Recognition, the calibration and recording done by WiiControl's report
 * handler, Serializer round trips, and the telegrams nxtCommand writes. Steady and Levels build
 * interpolated models from constant values, so the winning name can be worked out by hand from
 * vote counts. Event turns plain numbers into a WiimoteChangedEventArgs. The controller and
 * telegram tests start a form through Harness and close it at their end, and the telegram test
 * reads back and answers port traffic through PtyPair objects.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using WiimoteLib;
using Xunit;

namespace RobowiiL.Tests
{
    /// <summary>The rules beneath the jobs: resampling, the votes, the controller's filters, files, telegrams.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Builds a model from 250 equal samples of value on every numeric channel, with the first
        /// flag alternating, then interpolates it, so each resampled point is expected to sit at
        /// value.
        /// </summary>
        private static Model Steady(string name, double value)
        {
            Model model = new Model(name);
            for (int i = 0; i < 250; i++)
                model.AddValue(value, value, value, i % 2 == 0, false, false, value, value, value);
            model.Interpolate();
            return model;
        }

        [Fact]
        public void InterpolateResamplesTheRecordedSamplesOntoTwoHundredFiftyPoints()
        {
            // With 300 samples, only the first 250 are expected to count, and sample i holds x =
            // i, which is why points 100 and 249 read back as 100 and 249.
            Model ramp = new Model("ramp");
            for (int i = 0; i < 300; i++)
                ramp.AddValue(i, 2 * i, 3 * i, i % 2 == 0, i % 3 == 0, false, i, 0, 0);
            ramp.Interpolate();
            // 250 samples at most are kept, and they map one to one.
            Assert.Equal(100, ramp.GetX(100), 9);
            Assert.Equal(249, ramp.GetX(249), 9);

            Model shorter = new Model("shorter");
            for (int i = 0; i < 100; i++)
                shorter.AddValue(i * i, 0, 0, false, i % 2 == 1, false, 0, 0, -i);
            shorter.Interpolate();
            // Point i stands at sample i * 100 / 250: points 5 and 100 fall on samples 2 and 40.
            Assert.Equal(4, shorter.GetX(5), 9);
            Assert.Equal(1600, shorter.GetX(100), 9);
            Assert.Equal(-40, shorter.GetZSpeed(100), 9);
            // Between samples the curve stays between them; flags take the sample at or before.
            Assert.InRange(shorter.GetX(101), 1600, 1681);
            // Point 101 stands at 101 * 100 / 250 = 40.4, so its flag is expected to come from
            // sample 40.
            Assert.Equal(shorter.GetPitchF()[40], shorter.GetPitch(101));
            // Point 3 stands at 1.2, so it takes sample 1, and odd i set the fifth argument of
            // AddValue, the only flag that varies in this model.
            Assert.True(shorter.GetPitch(3));

            // Points between samples of a steady move stay on it, up to the last point.
            Model steady = new Model("steady");
            for (int i = 0; i < 97; i++)
                steady.AddValue(5, 5, 5, false, false, false, 5, 5, 5);
            // With 97 samples, point 100 stands at 100 * 97 / 250 = 38.8, between samples 38 and
            // 39, both 5, so the curve between them is expected to read 5.
            steady.Interpolate();
            for (int i = 3; i < 250; i++)
                Assert.Equal(5, steady.GetX(i), 1);
        }

        [Fact]
        public void EachPointVotesForItsNearestModelAndTheMostVotedNameWins()
        {
            List<Model> models = new List<Model> { Steady("A", 0), Steady("B", 1), Steady("C", 2) };
            // Nearest to B on the first points, to C on the next ones and to A on all the others.
            Model gesture = new Model();
            for (int i = 0; i < 250; i++)
            {
                // Points 0 to 9 hold 1 and vote for B, points 10 to 19 hold 2 and vote for C, and
                // the other 230 hold 0 and vote for A, so A wins 230 to 10 to 10.
                double value = i < 10 ? 1 : i < 20 ? 2 : 0;
                gesture.AddValue(value, value, value, false, false, false, value, value, value);
            }
            gesture.Interpolate();

            Assert.Equal("A", new Recognition(models).KNNRecognition(gesture));
            // The matrix variant is expected to reach the same name as the plain one.
            Assert.Equal("A", new Recognition(models).KNNRecognitionMatrix(gesture));
        }

        [Fact]
        public void EachRecognitionCountsOnlyTheVotesOfItsOwnGesture()
        {
            Recognition recognition = new Recognition(new List<Model> { Steady("A", 0), Steady("B", 1), Steady("C", 3), Steady("D", 7) });
            // The first gesture gives D 200 votes, against 20 each for B and C and 10 for A.
            Model first = Levels(10, 20, 20, 200);
            Model second = Levels(100, 110, 40, 0);
            Assert.Equal("D", recognition.KNNRecognition(first));
            Assert.Equal("D", recognition.KNNRecognitionMatrix(first));
            // The same Recognition instance is reused: the second gesture gives B 110 against A's
            // 100, but if the first gesture's 200 D votes still counted, D would win, so this
            // checks that votes start afresh for each call.
            Assert.Equal("B", recognition.KNNRecognition(second));
            Assert.Equal("B", recognition.KNNRecognitionMatrix(second));
        }

        /// <summary>A gesture that holds 0, 1, 3 and 7 for these numbers of its 250 points.</summary>
        private static Model Levels(params int[] points)
        {
            // Both callers pass counts that add up to 250, one per resampled point.
            double[] levels = { 0, 1, 3, 7 };
            Model gesture = new Model();
            for (int level = 0; level < levels.Length; level++)
                for (int i = 0; i < points[level]; i++)
                    gesture.AddValue(levels[level], levels[level], levels[level], false, false, false, levels[level], levels[level], levels[level]);
            gesture.Interpolate();
            return gesture;
        }

        [Fact]
        public void TheNameWithMoreModelsAmongTheNearestWins()
        {
            // Against a gesture at 1, both B models lie 0.1 away, while the A models lie 1 and 2
            // away, so the nearest two are both B even though each name has two models.
            List<Model> models = new List<Model> { Steady("A", 0), Steady("B", 0.9), Steady("B", 1.1), Steady("A", 3) };
            Model gesture = Steady("?", 1);
            Assert.Equal("B", new Recognition(models).KNNRecognitionMatrix(gesture));
        }

        [Fact]
        public void TheControllerCalibratesTheGyroAndRecordsFromTheFirstClearMove()
        {
            RoboMain form = Harness.Start();
            WiiControl control = new WiiControl(form);
            // 22 still reports: the averages of 20 of them become the gyro offsets.
            for (int i = 0; i < 22; i++)
                control.wm_WiimoteChanged(null, Event("-", 0, 0, 1, 8000 + (i % 2) * 10, 8100, 8200, false, false, false));
            Harness.Get<System.Windows.Forms.ComboBox>(form, "ComboModel").Text = "Shake";
            // The A reports read X acceleration 0.2, then 0.5 and 0.7, which differ from the first
            // by 0.3 and 0.5, so only the third crosses the 0.4 threshold.
            control.wm_WiimoteChanged(null, Event("A", 0.2, 0, 1, 8000, 8100, 8200, false, false, false));
            // Within 0.4 g of the baseline: not yet a move.
            control.wm_WiimoteChanged(null, Event("A", 0.5, 0, 1, 9000, 9000, 9000, false, false, false));
            // Past it: recorded, and so is every report after it while A is held.
            control.wm_WiimoteChanged(null, Event("A", 0.7, -0.5, 1.2, 8505, 8100 + 1000, 8200 - 2000, true, false, true));
            control.wm_WiimoteChanged(null, Event("A", 0.1, 0, 1, 8005, 8100 + 1000, 8200, false, true, false));
            control.wm_WiimoteChanged(null, Event("-", 0, 0, 1, 8000, 8100, 8200, false, false, false));

            Harness.Menu(form, "File", "Save");
            Model model = Assert.Single(new Serializer().DeSerializeObject("default.ges").Models);
            Assert.Equal(new[] { 0.7, 0.1, 0 }, model.GetXF().Take(3).Select(v => System.Math.Round(v, 3)));
            // Pitch (raw X) feeds speed Y, roll (raw Y) speed Z, yaw (raw Z) speed X; fast divides by 500, slow by 2000.
            Assert.Equal(1.0, model.GetYSpeedF()[0], 6);
            Assert.Equal(0.5, model.GetZSpeedF()[0], 6);
            Assert.Equal(-4.0, model.GetXSpeedF()[0], 6);
            // In the second recorded report, raw X equals its 8005 offset, giving 0, and fast roll
            // gives 1000 / 500 = 2.0.
            Assert.Equal(0.0, model.GetYSpeedF()[1], 6);
            Assert.Equal(2.0, model.GetZSpeedF()[1], 6);
            // Pitch and roll flags follow the fast flags of the two recorded reports, in order.
            Assert.Equal(new[] { true, false }, model.GetPitchF().Take(2));
            Assert.Equal(new[] { false, true }, model.GetRollF().Take(2));
            Harness.Close(form);
        }

        private static WiimoteChangedEventArgs Event(string buttons, double ax, double ay, double az, int gx, int gy, int gz, bool pitchFast, bool rollFast, bool yawFast)
        {
            // Only the A button, the accelerometer values, the raw gyro values and the three fast
            // flags are set, and a button string without "A" leaves A released.
            WiimoteState state = new WiimoteState();
            state.ButtonState.A = buttons.Contains("A");
            state.AccelState.Values = new Axes { X = (float)ax, Y = (float)ay, Z = (float)az };
            state.MotionPlusState.RawValues = new Axes { X = gx, Y = gy, Z = gz };
            state.MotionPlusState.PitchFast = pitchFast;
            state.MotionPlusState.RollFast = rollFast;
            state.MotionPlusState.YawFast = yawFast;
            return new WiimoteChangedEventArgs(state);
        }

        [Fact]
        public void AnEmptyModelFileLoadsNothingAndCanBeWrittenAgain()
        {
            // GetTempFileName creates an empty file, and reading that empty file is expected to
            // yield null rather than a model list.
            string path = Path.GetTempFileName();
            Serializer serializer = new Serializer();
            Assert.Null(serializer.DeSerializeObject(path));
            serializer.SerializeObject(path, new ObjectToSerialize { Models = new List<Model> { Steady("Cerchio", 1) } });
            Model model = Assert.Single(serializer.DeSerializeObject(path).Models);
            Assert.Equal("Cerchio", model.GetName());
            // Steady set every channel to 1, so point 200 of the reloaded model still reads z
            // speed 1.
            Assert.Equal(1, model.GetZSpeed(200));
        }

        [Fact]
        public void EachMoveNameSendsItsTelegramToThePredator()
        {
            using (PtyPair predator = new PtyPair("COM12"))
            using (PtyPair prey = new PtyPair("COM32"))
            using (SerialPort predatorPort = new SerialPort(predator.Port) { ReadTimeout = 1500 })
            using (SerialPort preyPort = new SerialPort(prey.Port) { ReadTimeout = 1500 })
            {
                RoboMain form = Harness.Start();
                predatorPort.Open();
                preyPort.Open();
                nxtCommand nxt = new nxtCommand(predatorPort, preyPort, form);
                // Each move name is expected to produce a single write telegram carrying its code
                // on the predator port; Destra and Quadrato share code 03.
                var moves = new Dictionary<string, string> { { "Avanti", "01" }, { "Indietro", "02" }, { "Destra", "03" },
                    { "Sinistra", "04" }, { "Cerchio", "08" }, { "Quadrato", "03" }, { "BreakAll", "09" } };
                foreach (var move in moves)
                {
                    nxt.ParseCmd(new command(move.Key, 0.5));
                    Assert.Equal(RobotJobTests.MessageWrite(move.Value), predator.Telegram());
                }
                // A failed recognition is expected to send nothing to the predator.
                nxt.ParseCmd(new command("Recognition Failed", 0.5));
                Assert.True(predator.Quiet());

                // An attack asks both robots whether they were hit; one hit alone is a miss.
                predator.AnswerMessageRead(1);
                prey.AnswerMessageRead(0);
                nxt.ParseCmd(new command("Shake", 0.5));
                // Shake writes code 07 to the predator, then a read request goes to each robot,
                // and the form is expected to keep running after the miss.
                Assert.Equal(RobotJobTests.MessageWrite("07"), predator.Telegram());
                Assert.Equal(RobotJobTests.MessageRead, predator.Telegram());
                Assert.Equal(RobotJobTests.MessageRead, prey.Telegram());
                Assert.True(form.Alive());
                Harness.Close(form);
            }
        }
    }
}
