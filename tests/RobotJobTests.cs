/*
 * Tests of the jobs that talk to the two robots. WithRobots gives each robot a socat
 * pseudo-terminal pair: the window opens one end and the test plays the brick on the other.
 * PtyPair.Telegram reads each length-prefixed telegram the program sends, and the test compares
 * its body byte for byte. AnswerMessageRead queues a brick's reply before the program asks for it.
 * Remote input comes from the WIIMOTE_INPUT report file chosen before ConnectAll or, in Attack,
 * from events handed straight to the controller's handler.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RobowiiL.Tests
{
    /// <summary>The jobs with the two NXT robots, each on a pseudo-terminal whose other end the test plays.</summary>
    public class RobotJobTests
    {
        public static readonly byte[] MessageRead = { 0x00, 0x13, 0x0a, 0x00, 0x01 };

        /// <summary>The MessageWrite to inbox 1 that carries two ASCII digits.</summary>
        public static byte[] MessageWrite(string digits)
        {
            // 0x80 asks for no reply and 0x09 is the write opcode, to inbox 1; the size 3 covers
            // the two digits and the zero after them.
            return new byte[] { 0x80, 0x09, 0x01, 0x03, (byte)digits[0], (byte)digits[1], 0x00, 0x00, 0x00, 0x00 };
        }

        /// <summary>Presses ConnectAll with the remote's reports already chosen (calibration only by default).</summary>
        internal static void ConnectAll(RoboMain form, PtyPair predator, PtyPair prey)
        {
            // Harness.Close clears WIIMOTE_INPUT, so it is unset here unless the test chose its
            // reports before this call.
            if (System.Environment.GetEnvironmentVariable("WIIMOTE_INPUT") == null)
                Harness.Reports(Harness.Calibration());
            // portName is reached as a field of the window, portName2 by its control name.
            form.portName.Text = predator.Port;
            Harness.Get<TextBox>(form, "portName2").Text = prey.Port;
            Harness.Click(form, "ConnectAll");
            Assert.Contains("NXT Connected", Harness.Log(form));
        }

        /// <summary>Opens the window with the two robots' terminals ready, runs the job and closes it all.</summary>
        private static void WithRobots(Action<RoboMain, PtyPair, PtyPair> job)
        {
            using (PtyPair predator = new PtyPair("COM12"))
            using (PtyPair prey = new PtyPair("COM32"))
            {
                // Both terminals exist before the window opens, and Harness.Close runs inside the
                // using blocks, so the window closes while both socat processes still run.
                RoboMain form = Harness.Start();
                job(form, predator, prey);
                Harness.Close(form);
            }
        }

        [Fact]
        public void ConnectAllOpensBothPortsAndTheRemoteAndClosesThemOnTheSecondPress()
        {
            WithRobots((form, predator, prey) =>
            {
                ConnectAll(form, predator, prey);
                Assert.Equal("Disconnect", Harness.Get<Button>(form, "ConnectAll").Text);
                Harness.Click(form, "ConnectAll");
                Assert.Equal("ConnectAll", Harness.Get<Button>(form, "ConnectAll").Text);
                // Disconnected, the game does not start on the closed ports.
                Assert.True(Harness.WithDialog(() => Harness.Click(form, "BTN_GAME_START"), dialog => dialog.Text == "Error connection" && Harness.Press(dialog, "OK")));
                // The refused start leaves the button text unchanged.
                Assert.Equal("Start game!", Harness.Get<Button>(form, "BTN_GAME_START").Text);
            });
        }

        [Fact]
        public void ConnectAllWithoutARemoteClosesThePortsAndCanBeTriedAgain()
        {
            WithRobots((form, predator, prey) =>
            {
                form.portName.Text = predator.Port;
                Harness.Get<TextBox>(form, "portName2").Text = prey.Port;
                System.Environment.SetEnvironmentVariable("WIIMOTE_INPUT", prey.Port + "-no-remote");
                // Because && runs left to right, the answer presses OK first and only then
                // compares the title.
                Assert.True(Harness.WithDialog(() => Harness.Click(form, "ConnectAll"), dialog => Harness.Press(dialog, "OK") && dialog.Text == "NoWiimote Connected"));
                Harness.Reports(Harness.Calibration());
                // The second try connects on the same ports.
                ConnectAll(form, predator, prey);
                Assert.Equal("Disconnect", Harness.Get<Button>(form, "ConnectAll").Text);
            });
        }

        [Fact]
        public void ARecognisedGestureMovesThePredator()
        {
            WithRobots((form, predator, prey) =>
            {
                Harness.TrainTwoMoves(form);
                Harness.Menu(form, "File", "Training");
                // The reports are chosen before ConnectAll, so the calibration and the clean wave
                // 3 move play as soon as the remote connects.
                Harness.Reports(Harness.Calibration().Concat(Harness.Gesture(3)));
                ConnectAll(form, predator, prey);
                // The move trained as Indietro reaches the predator as the digits 02, and the prey
                // receives nothing within 300 ms.
                Assert.Equal(MessageWrite("02"), predator.Telegram());
                Assert.True(prey.Quiet());
            });
        }

        [Fact]
        public void ReleasingBSendsBreakAll()
        {
            WithRobots((form, predator, prey) =>
            {
                // After calibration, B is held for one report and released on the next; the
                // release sends 09 to the predator.
                Harness.Reports(Harness.Calibration().Concat(new[] { Harness.Still("B"), Harness.Still("-") }));
                ConnectAll(form, predator, prey);
                Assert.Equal(MessageWrite("09"), predator.Telegram());
            });
        }

        [Fact]
        public void AHitOnBothRobotsAfterAnAttackCostsTheLevelALifeAndAMissDoesNot()
        {
            WithRobots((form, predator, prey) =>
            {
                // An empty report file: the remote connects but plays nothing, so only the events
                // from Attack reach the handler.
                Harness.Reports(new string[0]);
                ConnectAll(form, predator, prey);
                // Level 4 is chosen, and starting the game sends its digits, 04, to the prey.
                Harness.Get<RadioButton>(form, "radioButton4").Checked = true;
                Harness.Click(form, "BTN_GAME_START");
                Assert.Equal(MessageWrite("04"), prey.Telegram());

                // The replies are queued before the attack, so each robot's MessageRead finds its
                // answer waiting: the predator reports a hit, the prey does not.
                predator.AnswerMessageRead(1);
                prey.AnswerMessageRead(0);
                Attack(form);
                // An attack sends 07 to the predator and then reads both robots; with a hit on the
                // predator only, no "Devi colpirlo" line is logged.
                Assert.Equal(MessageWrite("07"), predator.Telegram());
                Assert.Equal(MessageRead, predator.Telegram());
                Assert.Equal(MessageRead, prey.Telegram());
                Assert.DoesNotContain("Devi colpirlo", Harness.Log(form));

                // This time both robots report a hit, which logs one hit still needed and leaves
                // the level alive.
                predator.AnswerMessageRead(1);
                prey.AnswerMessageRead(1);
                Attack(form);
                Assert.Contains("Devi colpirlo ancora 1 volta", Harness.Log(form));
                Assert.True(form.Alive());
                // Down held over two reports attacks once.
                Assert.Equal(MessageWrite("07"), predator.Telegram());
                // Only one 07 and one read follow the two Down events, and then the predator stays
                // quiet for 300 ms.
                Assert.Equal(MessageRead, predator.Telegram());
                Assert.True(predator.Quiet());

                // Stops the running game before the window closes.
                Harness.Click(form, "BTN_GAME_START");
            });
        }

        private static void Attack(RoboMain form)
        {
            // A fresh WiimoteState has every button false, so setting Down alone gives a report
            // with only Down held.
            WiimoteLib.WiimoteState down = new WiimoteLib.WiimoteState();
            down.ButtonState.Down = true;
            // Calls the controller's handler directly on the test thread with no sender: two
            // reports with Down held, then one with it released.
            form.wiiC.wm_WiimoteChanged(null, new WiimoteLib.WiimoteChangedEventArgs(down));
            form.wiiC.wm_WiimoteChanged(null, new WiimoteLib.WiimoteChangedEventArgs(down));
            form.wiiC.wm_WiimoteChanged(null, new WiimoteLib.WiimoteChangedEventArgs(new WiimoteLib.WiimoteState()));
        }

        [Fact]
        public void StartGameSendsTheLevelToThePreyCountsDownAndStopResets()
        {
            WithRobots((form, predator, prey) =>
            {
                ConnectAll(form, predator, prey);
                Harness.Get<RadioButton>(form, "radioButton2").Checked = true;
                // Level 2 sends 02 to the prey and turns the button into STOP.
                Harness.Click(form, "BTN_GAME_START");
                Assert.Equal(MessageWrite("02"), prey.Telegram());
                Assert.Equal("STOP", Harness.Get<Button>(form, "BTN_GAME_START").Text);
                Assert.True(Harness.Pump(() => Harness.Get<Label>(form, "Timer").Text == "6:59", 3000));

                Harness.Click(form, "BTN_GAME_START");
                // Stop sends 09 to the prey and restores the button text.
                Assert.Equal(MessageWrite("09"), prey.Telegram());
                Assert.Equal("Start game!", Harness.Get<Button>(form, "BTN_GAME_START").Text);
                // Pump returns false when the label stays at 6:59 for 1.5 s, which shows that the
                // countdown has stopped.
                Assert.False(Harness.Pump(() => Harness.Get<Label>(form, "Timer").Text != "6:59", 1500));
                Assert.True(predator.Quiet());

                // The sixth level has five minutes.
                Harness.Get<RadioButton>(form, "radioButton6").Checked = true;
                Harness.Click(form, "BTN_GAME_START");
                Assert.Equal(MessageWrite("06"), prey.Telegram());
                // Level 6 shows 4:59 after its first second, two minutes below level 2's 6:59.
                Assert.True(Harness.Pump(() => Harness.Get<Label>(form, "Timer").Text == "4:59", 3000));
                // Stops the second game before the window closes.
                Harness.Click(form, "BTN_GAME_START");
            });
        }
    }
}
