/*
 * Runs the main window of a gesture-training and game program. It connects a Wiimote through
 * WiimoteLib and opens two serial ports. It keeps a list of recorded gesture models, loads and
 * saves them as .ges files, and paints the selected model's X, Y and Z curves. Public methods such
 * as ExternCreateNewModel, WriteCoordsInModel and LastModelRecognition let other objects feed
 * samples in, and those that touch controls reach the UI thread through Control.Invoke. The game
 * part runs a one-second countdown and a hit counter that end in a win or lose message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using WiimoteLib;
using System.IO.Ports;
using System.Threading;
using System.Media;

namespace RobowiiL
{
    public class RoboMain : Form
    {
        #region Attribute
        /// <summary>
        /// Three stacked strips, each 760 by 100 pixels, at y = 230, 340 and 450, leaving a 10
        /// pixel gap between them; OnPaint draws X, Y and Z of the selected model into them.
        /// </summary>
        GraphRect gfx = new GraphRect(new System.Drawing.Rectangle(10, 230, 760, 100));
        GraphRect gfy = new GraphRect(new System.Drawing.Rectangle(10, 340, 760, 100));
        GraphRect gfz = new GraphRect(new System.Drawing.Rectangle(10, 450, 760, 100));
        /// <summary>
        /// A 400 by 400 area to the right of the strips; OnPaint does not draw it.
        /// </summary>
        GraphRect gfxyz = new GraphRect(new System.Drawing.Rectangle(780, 40, 400, 400));

        System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Both ports are opened and closed together by ConnectAll_Click, and IsOpen of the first
        /// one decides whether a click connects or disconnects.
        /// </summary>
        SerialPort BluetoothConnection = new SerialPort();
        SerialPort BluetoothConnection2 = new SerialPort();

        /// <summary>
        /// Stored training models; new samples are always appended to the last element, so a model
        /// must be created before coordinates are written.
        /// </summary>
        private List<Model> ModelList = new List<Model>();
        /// <summary>
        /// Index of the model OnPaint draws; Back, Forward and OnPaint keep it inside 0..Count-1,
        /// stepping back once if it equals Count.
        /// </summary>
        private int modelIndex = 0;
        CreateNewModelDelegate cnm;
        WinMessageDelegate wmd;
        public bool training = false;

        private writeOnLogDelegate wold;
        private WriteCoordsInModelDelegate wcimd;

        /// <summary>
        /// Set only after both ports and a Wiimote connected; BTN_GAME_START_Click refuses to start
        /// a game while it is false.
        /// </summary>
        private bool allConnectionOK = false;
        private bool game = false;
        private SoundPlayer myPlayer = new SoundPlayer();
        private System.Windows.Forms.Timer timerLose = new System.Windows.Forms.Timer();
        /// <summary>
        /// Counts down one per tick of timerLose; TimerReset sets it back to 420 or 300 depending
        /// on the level.
        /// </summary>
        private int secCounter = 420; /* 7 min */
        /// <summary>
        /// Hits left in the current game: SetLevelParam gives 1 or 2, Hit decrements it and Alive
        /// reports whether it is above zero.
        /// </summary>
        private int numColpi = 1;

        #endregion
        public RoboMain()
        {
            // The controls must exist before the combo box is filled and before OpenFile enables
            // or disables Back and Forward.
            InitializeComponent();
            InitializeGestureType();
            wold = new writeOnLogDelegate(writeOnLog);
            wcimd = new WriteCoordsInModelDelegate(WriteCoordsInModel);
            cnm = new CreateNewModelDelegate(CreateNewModel);
            wmd = new WinMessageDelegate(WinMessage);

            // If default.ges cannot be read, the list starts empty and training mode is switched
            // on, with the check box kept in step.
            if (OpenFile("default.ges") == false)
            {
                training = true;
                checkTraining.Checked = true;
            }
        }
        public void IncrementModelIndex()
        {
            // Can move the index to ModelList.Count; OnPaint and Forward_Click step it back to the
            // last model in that case.
            modelIndex++;
        }
        
        private void InitializeGestureType()
        {
            // The position of each name in the combo box is not used; CreateNewModel takes the
            // selected text as the new model's name.
            ComboModel.Items.Add("Avanti");
            ComboModel.Items.Add("Indietro");
            ComboModel.Items.Add("Destra");
            ComboModel.Items.Add("Sinistra");
            ComboModel.Items.Add("Shake");
            ComboModel.Items.Add("Quadrato");
            ComboModel.Items.Add("Cerchio");
            ComboModel.Text = ComboModel.Items[0].ToString();
        }
        /// <summary>
        /// Builds a Recognition over the current model list and classifies the separate recognition
        /// model twice: once for the gesture name written to the log and once for a command string.
        /// That string is wrapped in a command with 0.5 and parsed by nxtC only when the serial
        /// link exists. CreateNewRecognitionModel must have run first so model is not null.
        /// </summary>
        public void LastModelRecognition()
        {
            rec = new Recognition(ModelList);
            string gesture = rec.KNNRecognition(model);
            string commandString = rec.KNNRecognitionMatrix(model);
            if (gesture != null)
            {
                externwriteOnLog(gesture);
                externwriteOnLog("Test:"+commandString);
                command col = new command(commandString, 0.5);
                if(nxtC!=null)
                    nxtC.ParseCmd(col);
            }
            else externwriteOnLog("Gesture non riconosciuta");
        }
        public System.Windows.Forms.TextBox getTextBox()
        {
            return Log;
        }
        public void externwriteOnLog(string str)
        {
            DateTime date = DateTime.Now;
            // Control.Invoke runs writeOnLog on the thread that owns Log and waits for it, so this
            // can be called from Wiimote event threads.
            Log.Invoke(this.wold, date.TimeOfDay + ": " + str);
        }

        /// <summary>
        /// Appends one line while the log holds fewer than 100 lines; after that the whole text is
        /// replaced by the new line, so the log restarts with a single entry.
        /// </summary>
        private void writeOnLog(string str)
        {
            if (Log.Lines.Length < 100)
            {
                Log.Text = Log.Text + str;
                Log.Text = Log.Text + System.Environment.NewLine;
            }
            else
            {
                Log.Text = str;
            }
            // Putting the caret at the end before ScrollToCaret keeps the newest line visible.
            Log.SelectionStart = Log.Text.Length;
            Log.ScrollToCaret();

        }

        /*------------------External Methods---------------*/
        public void WriteCoordsInModel(double x, double y, double z, bool roll, bool pitch, bool yaw, double speedX, double speedY, double speedZ)
        {
            // Uses the last model, so with an empty list the index is -1 and the List indexer
            // throws.
            ModelList[ModelList.Count - 1].AddValue(x, y, z, roll, pitch, yaw, speedX, speedY, speedZ);
        }
        public void WriteCoordsInRecognitionModel(double x, double y, double z, bool roll, bool pitch, bool yaw, double speedX, double speedY, double speedZ)
        {
            // Writes into the recognition model, which is separate from ModelList and is replaced
            // by each CreateNewRecognitionModel call.
            model.AddValue(x, y, z, roll, pitch, yaw, speedX, speedY, speedZ);
        }

        public void CreateNewRecognitionModel(){
            model = new Model();
        }
        public void ExternCreateNewModel()
        {
            // Routed through the combo box's thread because CreateNewModel reads ComboModel.Text
            // and writes GestureNameTB.
            ComboModel.Invoke(cnm);
        }

        private void CreateNewModel()
        {
            ModelList.Add(new Model(ComboModel.Text));
            GestureNameTB.Text = ComboModel.Text;
        }
        public WiimoteCollection mWC;
        private nxtCommand nxtC;
        private Wiimote mWiimote;
        public WiiControl wiiC = null;
        /// <summary>
        /// Returns how many Wiimotes were connected. Errors from FindAllWiimotes only show a
        /// message and the loop then runs over whatever was found, possibly nothing, giving 0. A
        /// failed Connect returns 0 at once. wiiC must be set before the call, because each
        /// Wiimote's change event is bound to its handler.
        /// </summary>
        private int connectWiiMote()
        {
            mWC = new WiimoteCollection();
            int index = 0;
            try
            {
                mWC.FindAllWiimotes();
            }
            catch (WiimoteNotFoundException ex)
            {
                MessageBox.Show(ex.Message, "Wiimote not found error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (WiimoteException ex)
            {
                MessageBox.Show(ex.Message, "Wiimote error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Unknown error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            foreach (Wiimote wm in mWC)
            {
                // mWiimote ends up holding the last Wiimote in the collection;
                // InitializeMotionPlus and the disconnect paths act on that one.
                mWiimote = wm;
                try
                {
                    wm.Connect();
                }
                catch (WiimoteException ex)
                {
                    MessageBox.Show(ex.Message, "Wiimote not found error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    mWiimote = null;
                    {
                        return 0;
                    }
                }
                // The IR, extension and accelerometer report is requested for every device that is
                // not a Balance Board.
                if (wm.WiimoteState.ExtensionType != ExtensionType.BalanceBoard)
                    wm.SetReportType(WiimoteLib.InputReport.IRExtensionAccel, WiimoteLib.IRSensitivity.Maximum, true);

                wm.WiimoteChanged += wiiC.wm_WiimoteChanged;
                // The first Wiimote gets the value 1, the second 2, and so on.
                wm.SetLEDs(index + 1);
                index++;
            }
            return index;
        }

        /// <summary>
        /// Sample being recognised, filled by WriteCoordsInRecognitionModel and never added to
        /// ModelList.
        /// </summary>
        Model model;
        /// <summary>
        /// Path used by Save_Click; set by OpenFile even when reading fails, so it is "default.ges"
        /// until Open or Save as changes it.
        /// </summary>
        private string fileName;
        private void RoboMain_Load(object sender, EventArgs e)
        {
           

        }
        private Recognition rec;

        /// <summary>
        /// Serialises the whole model list to the current fileName with no dialog.
        /// </summary>
        private void Save_Click(Object sender, EventArgs e)
        {
            ObjectToSerialize obj = new ObjectToSerialize();
            obj.Models = ModelList;
            Serializer ser = new Serializer();
            ser.SerializeObject(fileName, obj);
        }

        private void SaveAs_Click(Object sender, EventArgs e)
        {
            SaveAsDialog.Filter = "ges files (*.ges)|*.ges";
            // When the dialog is cancelled, nothing is saved and fileName keeps its value.
            if (SaveAsDialog.ShowDialog() != DialogResult.OK)
                return;
            fileName = SaveAsDialog.FileName;
            Save_Click(this, null);

        }
        private void SaveAsDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        /// <summary>
        /// On success the loaded list replaces ModelList and Back and Forward are enabled; on
        /// failure the list is emptied and both are disabled. Either way the form is repainted, and
        /// the result tells the constructor whether to start in training mode.
        /// </summary>
        private bool OpenFile(string PFileName)
        {
            fileName = PFileName;
            ObjectToSerialize obj = new ObjectToSerialize();
            Serializer ser = new Serializer();
            obj = ser.DeSerializeObject(fileName);
            if (obj != null)
            {
                ModelList = obj.Models;
                Forward.Enabled = true;
                Back.Enabled = true;
                this.Invalidate();
                return true;
            }
            else
            {
                ModelList = new List<Model>();
                Forward.Enabled = false;
                Back.Enabled = false;
                this.Invalidate();
                return false;
            }


        }
        private void Open_Click(Object sender, EventArgs e)
        {
            OpenFileDialog.Filter = "ges files (*.ges)|*.ges|All files (*.*)|*.*";
            OpenFileDialog.FilterIndex = 1;
            OpenFileDialog.FileName = "";
            if (OpenFileDialog.ShowDialog() == DialogResult.OK)
                OpenFile(OpenFileDialog.FileName);
        }
        private void AboutBtn_Click(Object sender, EventArgs e)
        {
            AboutDialog.ShowDialog();

        }

        /// <summary>
        /// Interpolates the model most recently added to the list.
        /// </summary>
        public void InterpolateLastModel()
        {
            ModelList[ModelList.Count - 1].Interpolate();

        }
        public void InterpolateRecognitionModel()
        {
            model.Interpolate();
        }
        public void PrintLastModel()
        {
            // Selects the newest model so the repaint shows it.
            modelIndex = ModelList.Count - 1;
            this.Invalidate();
        }
        public void PrintModel()
        {
            this.Invalidate();
        }
        private void Menu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }
        /// <summary>
        /// Calls writeOnLog directly, so it must run on the UI thread, as both callers do.
        /// </summary>
        private void InitializeMotionPlus()
        {
            if (mWiimote != null)
            {
                writeOnLog("Motion Plus Initializing");
                mWiimote.InitializeMotionPlus();
                writeOnLog("Motion Plus Initialized");
            }
            else
            {
                writeOnLog("No Wiimote Connected");
            }

        }
        private void ConnectWii_Click(object sender, EventArgs e)
        {
            // Disabled while it runs so a second click cannot start another connect or disconnect.
            ConnectWii.Enabled = false;
            if (mWiimote != null)
            {
                mWiimote.Disconnect();
                ConnectWii.Text = "ConnectWii";
                mWiimote = null;
            }
            else
            {
                // This WiiControl gets no nxtC, so only Wiimote data is handled and no commands
                // are sent over the ports.
                wiiC = new WiiControl(this);

                if (connectWiiMote() > 0)
                {
                    ConnectWii.Text = "Disconnect";
                    writeOnLog("Wii Connect\n");
                    InitializeMotionPlus();
                }
                else
                {
                    MessageBox.Show("No Wiimote Connected", "No Wiimote Connected", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    writeOnLog("No wiimote connected\n");
                }
            }

            ConnectWii.Enabled = true;
        }

        private void ConnectAll_Click(object sender, EventArgs e)
        {
            // Disabled during the connect or disconnect and enabled again on every return path.
            ConnectAll.Enabled = false;

            if (BluetoothConnection.IsOpen == true)
            {
                BluetoothConnection.Close();
                BluetoothConnection2.Close();
                ConnectAll.Text = "ConnectAll";
                allConnectionOK = false;

                if (mWiimote != null)
                {
                    mWiimote.Disconnect();
                    mWiimote = null;
                }
            }
            else
            {
                try
                {
                    // An invalid or empty name makes the setter throw ArgumentException, and
                    // nothing has been opened at that point.
                    BluetoothConnection.PortName = portName.Text.Trim();
                    BluetoothConnection2.PortName = portName2.Text.Trim();
                }
                catch (ArgumentException argex)
                {
                    MessageBox.Show(argex.Message, "No port is selected", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ConnectAll.Enabled = true;
                    return;
                }
                try
                {
                    BluetoothConnection.Open();
                    BluetoothConnection2.Open();
                }
                catch (Exception ioex) when (ioex is System.IO.IOException || ioex is UnauthorizedAccessException)
                {
                    MessageBox.Show(ioex.Message, "Wrong port selected", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    BluetoothConnection.Close();
                    ConnectAll.Enabled = true;
                    return;
                }
                // The timeouts are set after Open. If the second port fails to open, the first one
                // is closed again, so the next click connects anew.
                BluetoothConnection.ReadTimeout = 1500;
                BluetoothConnection2.ReadTimeout = 1500;
                // The command object and WiiControl are rebuilt on each connect, so they always
                // hold the ports opened here.
                nxtC = new nxtCommand(BluetoothConnection,BluetoothConnection2, this);
                wiiC = new WiiControl(this, nxtC);

                if (connectWiiMote() > 0)
                {
                    writeOnLog("Wii Connected\n");
                }
                else
                {
                    MessageBox.Show("NoWiimote Connected", "NoWiimote Connected", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    writeOnLog("No wiimote connected\n");
                    // Both ports are closed again and allConnectionOK stays false, so the next
                    // click connects anew.
                    BluetoothConnection.Close();
                    BluetoothConnection2.Close();
                    ConnectAll.Enabled = true;
                    return;
                }
                InitializeMotionPlus();

                ConnectAll.Text = "Disconnect";
                writeOnLog("NXT Connected\n");
                allConnectionOK = true;
            }
            ConnectAll.Enabled = true;
        }
        /// <summary>
        /// Level from GetLevelSelected for the running game; TimerReset and SetLevelParam read it.
        /// </summary>
        private int levelSelected = 0;

        /*--------------------LOSE MANAGER-------------------*/
        private void TimerEnd(System.Object myObject,EventArgs myEventArgs)
        {
            // Runs once a second on the UI thread. Example: 420 becomes 419, min = 6, sec = 419 -
            // 360 = 59, shown as "6:59"; at 365 it becomes 364, sec = 4 and the "0" branch shows
            // "6:04".
            if (secCounter > 0)
            {
                secCounter --;
                int min = secCounter/60;
                int sec = secCounter - (min*60);
                string timerString;
                if (sec>9)
                    timerString = min.ToString()+":"+sec.ToString();
                else
                    timerString = min.ToString()+":0"+sec.ToString();
                Timer.Text = timerString;
            }else{
                // The timer is stopped before the modal lose message so later ticks cannot call
                // LoseMessage again while the box is open.
                TimerStop();
                LoseMessage();
            }
        }
        public void TimerStop()
        {
            timerLose.Stop();
        }
        private void TimerReset()
        {
            // Levels below 6, including 0 and -1, get 420 seconds (7 min); level 6 gets 300
            // seconds (5 min).
            if (levelSelected < 6)
            {
                secCounter = 420;
            }
            else
            {
                secCounter = 300;
            }
        }
        
        
        private void trainingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Keeps the flag and the check box in step when training is switched from the menu.
            training = !training;
            checkTraining.Checked = training;
            this.writeOnLog("Training\n" + training.ToString());
        }

        private void Back_Click(object sender, EventArgs e)
        {
            // Stops at index 0.
            if (modelIndex > 0)
                modelIndex--;
            GestureNameTB.Text = ModelList[modelIndex].GetName();
            PrintModel();
        }

        private void Forward_Click(object sender, EventArgs e)
        {
            // Steps back if IncrementModelIndex pushed the index past the last model; otherwise
            // stops at Count-1.
            if (modelIndex == ModelList.Count)
                modelIndex--;
            else if (modelIndex < ModelList.Count - 1)
                modelIndex++;
            GestureNameTB.Text = ModelList[modelIndex].GetName();
            PrintModel();
        }

        private void checkTraining_Click(object sender, EventArgs e)
        {
            // The check box changes its own Checked state when clicked, so only the field is
            // flipped here.
            training = !training;
            this.writeOnLog("Training\n" + training.ToString());
        }

        private void BTN_GAME_START_Click(object sender, EventArgs e)
        {
            if (!allConnectionOK)
            {
                MessageBox.Show("You must first connect WiiMote & NXT","Error connection",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
            else if(!game){
                BTN_GAME_START.Text = "STOP";
                game = !game;
                // TimerEnd is added on each start and removed in StopAndReset; a new delegate for
                // the same method and object compares equal, so the removal cancels this
                // subscription and ticks are not doubled.
                timerLose.Tick +=new EventHandler(TimerEnd);
                levelSelected = GetLevelSelected();
                if (levelSelected == 0)
                    this.writeOnLog("ERROR");
                else
                {
                    this.writeOnLog("Selected Level : "+levelSelected);
                    SetLevelParam();
                    nxtC.sendLevel(levelSelected);
                }
                TimerReset();
                // 1000 ms, so each Tick removes one second from secCounter.
                timerLose.Interval = 1000;
                timerLose.Start();
            }
            else
            {
                StopAndReset();
            }
        }

        /// <summary>
        /// Ends the current game. It is used by the stop button and by the win and lose messages,
        /// and it flips game back. It stops the timer and restores secCounter, sends level 9
        /// through nxtC and removes the TimerEnd subscription.
        /// </summary>
        private void StopAndReset()
        {
            BTN_GAME_START.Text = "Start game!";
            timerLose.Stop();
            TimerReset();
            game = !game;
            nxtC.sendLevel(9);
            timerLose.Tick -= new EventHandler(TimerEnd);
        }

        /// <summary>
        /// Reads the radio buttons in order from 1 to 6 and returns -1 when none is checked.
        /// </summary>
        private int GetLevelSelected()
        {
            if (radioButton1.Checked)
                return 1;
            else if (radioButton2.Checked)
                return 2;
            else if (radioButton3.Checked)
                return 3;
            else if (radioButton4.Checked)
                return 4;
            else if (radioButton5.Checked)
                return 5;
            else if (radioButton6.Checked)
                return 6;
            return -1;
        }
        private void SetLevelParam()
        {
            // Levels 4 to 6 allow two hits; levels 1 to 3 allow one.
            if (levelSelected>3)
                numColpi = 2;
            else
                numColpi = 1;
        }

        /// <summary>
        /// Returns the hits left after this one; for example at level 5 the first call returns 1
        /// and the second 0, after which Alive is false.
        /// </summary>
        public int Hit()
        {
          numColpi--;
          return numColpi;
        }
        public bool Alive()
        {
            if (numColpi > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Plays lose.wav, waits on a modal box, then resets the game through StopAndReset.
        /// </summary>
        public void LoseMessage()
        {
            nxtC.sendLevel(9);
            myPlayer.SoundLocation = "lose.wav";
            myPlayer.Play();
            MessageBox.Show("YOU LOSE!!!", "YOU LOSE!!!", MessageBoxButtons.OK);
            StopAndReset();
        }
        public void ExternWinMessage()
        {
            // Routed through the button's thread because WinMessage changes controls and stops the
            // form's timer.
            BTN_GAME_START.Invoke(wmd);
        }

        public void WinMessage()
        {
            nxtC.sendLevel(9); 
            myPlayer.SoundLocation = "win.wav";
            myPlayer.Play();
            // Unlike LoseMessage, the game is stopped before the modal box, so the countdown
            // cannot run out while the box is open.
            StopAndReset();
            MessageBox.Show("YOU WIN!!!", "YOU WIN!!!", MessageBoxButtons.OK);
        }

        private void AboutDialog_Load(object sender, EventArgs e)
        {

        }

        protected override void OnPaint(PaintEventArgs paintEvnt)
        {
            Graphics gf = paintEvnt.Graphics;

            // The three strips are cleared to white and their frames drawn on every repaint, even
            // when there is no model to plot.
            gf.FillRectangle(Brushes.White, gfx.GetRect());
            gf.FillRectangle(Brushes.White, gfy.GetRect());
            gf.FillRectangle(Brushes.White, gfz.GetRect());
            gfx.Paint(gf);
            gfy.Paint(gf);
            gfz.Paint(gf);

            if (ModelList != null && ModelList.Count != 0)
            {
                // Keeps the index inside the list after IncrementModelIndex or after a load
                // returned fewer models.
                if (modelIndex == ModelList.Count)
                    modelIndex--;
                // Each strip gets two series of the selected model, for example GetX together with
                // GetXF for the X strip.
                gfx.PaintGesture(gf, ModelList[modelIndex].GetX(), ModelList[modelIndex].GetXF());
                gfy.PaintGesture(gf, ModelList[modelIndex].GetY(), ModelList[modelIndex].GetYF());
                gfz.PaintGesture(gf, ModelList[modelIndex].GetZ(), ModelList[modelIndex].GetZF());

            }
        }

        /// <summary>
        /// Matching delegates let the Invoke calls above run these methods on the UI thread.
        /// </summary>
        private delegate void writeOnLogDelegate(string text);
        private delegate void WriteCoordsInModelDelegate(double x, double y, double z, bool roll, bool pitch, bool yaw, double speedX, double speedY, double speedZ);
        private delegate void CreateNewModelDelegate();
        private delegate void WinMessageDelegate();

        protected override void Dispose(bool disposing)
        {
            // components stays null in this form, so only base.Dispose releases the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Codice generato da Progettazione Windows Form
        /// <summary>
        /// Builds the controls and their event wiring. The port boxes start as COM12 and COM32, and
        /// radioButton1 is checked, so level 1 is used unless another level is chosen.
        /// </summary>
        private void InitializeComponent()
        {
            this.ConnectWii = new System.Windows.Forms.Button();
            this.Log = new System.Windows.Forms.TextBox();
            this.labelGestureClassifier = new System.Windows.Forms.Label();
            this.ComboModel = new System.Windows.Forms.ComboBox();
            this.Menu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trainingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.infoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutBtn = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveAsDialog = new System.Windows.Forms.SaveFileDialog();
            this.OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.ConnectAll = new System.Windows.Forms.Button();
            this.portName = new System.Windows.Forms.TextBox();
            this.GestureNameTB = new System.Windows.Forms.TextBox();
            this.Back = new System.Windows.Forms.Button();
            this.Forward = new System.Windows.Forms.Button();
            this.checkTraining = new System.Windows.Forms.CheckBox();
            this.portName2 = new System.Windows.Forms.TextBox();
            this.AboutDialog = new RobowiiL.About();
            this.Timer = new System.Windows.Forms.Label();
            this.BTN_GAME_START = new System.Windows.Forms.Button();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.Menu.SuspendLayout();
            this.SuspendLayout();
            // 
            // ConnectWii
            // 
            this.ConnectWii.Location = new System.Drawing.Point(12, 40);
            this.ConnectWii.Name = "ConnectWii";
            this.ConnectWii.Size = new System.Drawing.Size(72, 23);
            this.ConnectWii.TabIndex = 0;
            this.ConnectWii.Text = "ConnectWii";
            this.ConnectWii.UseVisualStyleBackColor = true;
            this.ConnectWii.Click += new System.EventHandler(this.ConnectWii_Click);
            // 
            // Log
            // 
            this.Log.Location = new System.Drawing.Point(250, 40);
            this.Log.Multiline = true;
            this.Log.Name = "Log";
            this.Log.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.Log.Size = new System.Drawing.Size(522, 158);
            this.Log.TabIndex = 1;
            // 
            // labelGestureClassifier
            // 
            this.labelGestureClassifier.AutoSize = true;
            this.labelGestureClassifier.Location = new System.Drawing.Point(12, 89);
            this.labelGestureClassifier.Name = "labelGestureClassifier";
            this.labelGestureClassifier.Size = new System.Drawing.Size(90, 13);
            this.labelGestureClassifier.TabIndex = 7;
            this.labelGestureClassifier.Text = "Gesture classifier:";
            // 
            // ComboModel
            // 
            this.ComboModel.FormattingEnabled = true;
            this.ComboModel.Location = new System.Drawing.Point(12, 105);
            this.ComboModel.Name = "ComboModel";
            this.ComboModel.Size = new System.Drawing.Size(232, 21);
            this.ComboModel.TabIndex = 8;
            // 
            // Menu
            // 
            this.Menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.infoToolStripMenuItem});
            this.Menu.Location = new System.Drawing.Point(0, 0);
            this.Menu.Name = "Menu";
            this.Menu.Size = new System.Drawing.Size(1190, 24);
            this.Menu.TabIndex = 10;
            this.Menu.Text = "Menu";
            this.Menu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.Menu_ItemClicked);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.trainingToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.Open_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.Save_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.saveAsToolStripMenuItem.Text = "Save as";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.SaveAs_Click);
            // 
            // trainingToolStripMenuItem
            // 
            this.trainingToolStripMenuItem.Name = "trainingToolStripMenuItem";
            this.trainingToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.trainingToolStripMenuItem.Text = "Training";
            this.trainingToolStripMenuItem.Click += new System.EventHandler(this.trainingToolStripMenuItem_Click);
            // 
            // infoToolStripMenuItem
            // 
            this.infoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AboutBtn});
            this.infoToolStripMenuItem.Name = "infoToolStripMenuItem";
            this.infoToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.infoToolStripMenuItem.Text = "Info";
            // 
            // AboutBtn
            // 
            this.AboutBtn.Name = "AboutBtn";
            this.AboutBtn.Size = new System.Drawing.Size(107, 22);
            this.AboutBtn.Text = "About";
            this.AboutBtn.Click += new System.EventHandler(this.AboutBtn_Click);
            // 
            // SaveAsDialog
            // 
            this.SaveAsDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.SaveAsDialog_FileOk);
            // 
            // OpenFileDialog
            // 
            this.OpenFileDialog.FileName = "OpenFileDialog";
            // 
            // ConnectAll
            // 
            this.ConnectAll.Location = new System.Drawing.Point(90, 40);
            this.ConnectAll.Name = "ConnectAll";
            this.ConnectAll.Size = new System.Drawing.Size(75, 23);
            this.ConnectAll.TabIndex = 12;
            this.ConnectAll.Text = "ConnectAll";
            this.ConnectAll.UseVisualStyleBackColor = true;
            this.ConnectAll.Click += new System.EventHandler(this.ConnectAll_Click);
            // 
            // portName
            // 
            this.portName.Location = new System.Drawing.Point(171, 42);
            this.portName.Name = "portName";
            this.portName.Size = new System.Drawing.Size(73, 20);
            this.portName.TabIndex = 13;
            this.portName.Text = "COM12";
            // 
            // GestureNameTB
            // 
            this.GestureNameTB.Location = new System.Drawing.Point(12, 153);
            this.GestureNameTB.Name = "GestureNameTB";
            this.GestureNameTB.ReadOnly = true;
            this.GestureNameTB.Size = new System.Drawing.Size(232, 20);
            this.GestureNameTB.TabIndex = 14;
            // 
            // Back
            // 
            this.Back.Location = new System.Drawing.Point(34, 190);
            this.Back.Name = "Back";
            this.Back.Size = new System.Drawing.Size(75, 23);
            this.Back.TabIndex = 15;
            this.Back.Text = "Back";
            this.Back.UseVisualStyleBackColor = true;
            this.Back.Click += new System.EventHandler(this.Back_Click);
            // 
            // Forward
            // 
            this.Forward.Location = new System.Drawing.Point(131, 189);
            this.Forward.Name = "Forward";
            this.Forward.Size = new System.Drawing.Size(75, 23);
            this.Forward.TabIndex = 16;
            this.Forward.Text = "Forward";
            this.Forward.UseVisualStyleBackColor = true;
            this.Forward.Click += new System.EventHandler(this.Forward_Click);
            // 
            // checkTraining
            // 
            this.checkTraining.AutoSize = true;
            this.checkTraining.Location = new System.Drawing.Point(820, 40);
            this.checkTraining.Name = "checkTraining";
            this.checkTraining.Size = new System.Drawing.Size(64, 17);
            this.checkTraining.TabIndex = 17;
            this.checkTraining.Text = "Training";
            this.checkTraining.UseVisualStyleBackColor = true;
            this.checkTraining.Click += new System.EventHandler(this.checkTraining_Click);
            // 
            // portName2
            // 
            this.portName2.Location = new System.Drawing.Point(171, 69);
            this.portName2.Name = "portName2";
            this.portName2.Size = new System.Drawing.Size(73, 20);
            this.portName2.TabIndex = 18;
            this.portName2.Text = "COM32";
            // 
            // AboutDialog
            // 
            this.AboutDialog.ClientSize = new System.Drawing.Size(552, 306);
            this.AboutDialog.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.AboutDialog.Location = new System.Drawing.Point(125, 125);
            this.AboutDialog.MaximizeBox = false;
            this.AboutDialog.MinimizeBox = false;
            this.AboutDialog.Name = "AboutDialog";
            this.AboutDialog.Padding = new System.Windows.Forms.Padding(9);
            this.AboutDialog.ShowIcon = false;
            this.AboutDialog.ShowInTaskbar = false;
            this.AboutDialog.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.AboutDialog.Text = "About RobowiiL";
            this.AboutDialog.Visible = false;
            this.AboutDialog.Load += new System.EventHandler(this.AboutDialog_Load);
            // 
            // Timer
            // 
            this.Timer.AutoSize = true;
            this.Timer.Font = new System.Drawing.Font("Microsoft Sans Serif", 64.25F);
            this.Timer.Location = new System.Drawing.Point(820, 89);
            this.Timer.Name = "Timer";
            this.Timer.Size = new System.Drawing.Size(210, 97);
            this.Timer.TabIndex = 19;
            this.Timer.Text = "0:00";
            // 
            // BTN_GAME_START
            // 
            this.BTN_GAME_START.Location = new System.Drawing.Point(1036, 105);
            this.BTN_GAME_START.Name = "BTN_GAME_START";
            this.BTN_GAME_START.Size = new System.Drawing.Size(142, 68);
            this.BTN_GAME_START.TabIndex = 20;
            this.BTN_GAME_START.Text = "Start game!";
            this.BTN_GAME_START.UseVisualStyleBackColor = true;
            this.BTN_GAME_START.Click += new System.EventHandler(this.BTN_GAME_START_Click);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(837, 226);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(60, 17);
            this.radioButton1.TabIndex = 21;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Pulcino";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(837, 249);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(59, 17);
            this.radioButton2.TabIndex = 22;
            this.radioButton2.Text = "Pecora";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(837, 272);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(60, 17);
            this.radioButton3.TabIndex = 23;
            this.radioButton3.Text = "Agnello";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new System.Drawing.Point(837, 295);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(58, 17);
            this.radioButton4.TabIndex = 24;
            this.radioButton4.Text = "Mucca";
            this.radioButton4.UseVisualStyleBackColor = true;
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.Location = new System.Drawing.Point(837, 318);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(64, 17);
            this.radioButton5.TabIndex = 25;
            this.radioButton5.Text = "Elefante";
            this.radioButton5.UseVisualStyleBackColor = true;
            // 
            // radioButton6
            // 
            this.radioButton6.AutoSize = true;
            this.radioButton6.Location = new System.Drawing.Point(837, 341);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Size = new System.Drawing.Size(49, 17);
            this.radioButton6.TabIndex = 26;
            this.radioButton6.Text = "Tigre";
            this.radioButton6.UseVisualStyleBackColor = true;
            // 
            // RoboMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1190, 562);
            this.Controls.Add(this.radioButton6);
            this.Controls.Add(this.radioButton5);
            this.Controls.Add(this.radioButton4);
            this.Controls.Add(this.radioButton3);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.BTN_GAME_START);
            this.Controls.Add(this.Timer);
            this.Controls.Add(this.portName2);
            this.Controls.Add(this.checkTraining);
            this.Controls.Add(this.Forward);
            this.Controls.Add(this.Back);
            this.Controls.Add(this.GestureNameTB);
            this.Controls.Add(this.portName);
            this.Controls.Add(this.ConnectAll);
            this.Controls.Add(this.ComboModel);
            this.Controls.Add(this.labelGestureClassifier);
            this.Controls.Add(this.Log);
            this.Controls.Add(this.ConnectWii);
            this.Controls.Add(this.Menu);
            this.MainMenuStrip = this.Menu;
            this.Name = "RoboMain";
            this.Text = "Create Model File";
            this.Load += new System.EventHandler(this.RoboMain_Load);
            this.Menu.ResumeLayout(false);
            this.Menu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button ConnectWii;
        private System.Windows.Forms.TextBox Log;
        private System.Windows.Forms.Label labelGestureClassifier;
        private System.Windows.Forms.ComboBox ComboModel;
        private System.Windows.Forms.MenuStrip Menu;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem infoToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog SaveAsDialog;
        private System.Windows.Forms.OpenFileDialog OpenFileDialog;
        private System.Windows.Forms.Button ConnectAll;
        public System.Windows.Forms.TextBox portName;
        private System.Windows.Forms.ToolStripMenuItem trainingToolStripMenuItem;
        private System.Windows.Forms.TextBox GestureNameTB;
        private System.Windows.Forms.Button Back;
        private System.Windows.Forms.Button Forward;
        private System.Windows.Forms.CheckBox checkTraining;
        private System.Windows.Forms.TextBox portName2;
        private System.Windows.Forms.ToolStripMenuItem AboutBtn;
        /// <summary>
        /// A separate About form created once here; AboutBtn_Click shows it modally each time it is
        /// clicked.
        /// </summary>
        private About AboutDialog;
        /// <summary>
        /// Label showing the countdown text written by TimerEnd; within this class the name Timer
        /// refers to this label, which is why the timer field uses the full
        /// System.Windows.Forms.Timer name.
        /// </summary>
        private System.Windows.Forms.Label Timer;
        private System.Windows.Forms.Button BTN_GAME_START;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.RadioButton radioButton5;
        private System.Windows.Forms.RadioButton radioButton6;
    }
}
