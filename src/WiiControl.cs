/* ***********WiiControl**********************
*  La classe viene utilizzata per gestire la wiimote e la Wiimotionplus
*  Nella fase di calibrazione vengono prese 20 letture della wiimote e della wiimotionplus, al fine di ridurre il rumore intrinseco
*  Nella fase di acquisizione dati della mossa,  inizia la scrittura solo quando viene rilevato un movimento facendo uso di un filtro Low-Pass
 */
using System;
using WiimoteLib;
using System.Linq;

namespace RobowiiL
{
    /// <summary>
    /// Turns Wii remote events into logged button actions, robot commands and gesture samples
    /// written into the current model through RoboMain.
    /// </summary>
    public class WiiControl
    {
        /* Classe di gestione della wiimote e di wiimotionplus, utilizzata per i movimenti di comando dell'LGTO*/

        private const double kFilteringFactor = 0.4;

        /* Variabili ausiliarie*/
        private String str;
        private RoboMain roboM;
        private nxtCommand nxc;

        /// <summary>
        /// True while A is held. A press starts a model and the release closes it.
        /// </summary>
        private Boolean recording = false; // gestione binaria della registrazione di un movimento

        /*variabili ausiliarie alla gestione del movimento*/
        private double accelX = 0.0; 
        private double accelY = 0.0;
        private double accelZ = 0.0;
        private Boolean startRecording = false;
        private Boolean breakAll = false;
        private Boolean attack = false;
        /// <summary>
        /// Counts frames since recording began. Frame 0 captures the baseline readings.
        /// </summary>
        private int contR = 0;

        private double angleX = 0.0;
        private double angleY = 0.0;
        private double angleZ = 0.0;

        //Variabili per la calibrazione
        private Boolean calibrate = true;
        /// <summary>
        /// Calls 0 and 1 both write slot 0, so 21 calls fill the 20 slots. The averages are taken
        /// on the 22nd call, which ends calibration.
        /// </summary>
        private int calibrateCount = 0;

        private double calibrationValueX = 0.0;
        private double[] calibrationValuesX = new double[20];

        private double calibrationValueY = 0.0;
        private double[] calibrationValuesY = new double[20];

        private double calibrationValueZ = 0.0;
        private double[] calibrationValuesZ = new double[20];

        //Costruttore CONTROLLO
        public WiiControl(RoboMain roboM)
        {
            this.roboM = roboM;
            accelX = 0.0;
            accelY = 0.0;
            accelZ = 0.0;
        }

        //Costruttore IRobo
        public WiiControl(RoboMain roboM, nxtCommand nxc)
        {
            this.roboM = roboM;
            accelX = 0.0;
            accelY = 0.0;
            accelZ = 0.0;
            // nxc stays null with the other constructor, and every robot command below is then
            // skipped.
            this.nxc = nxc;
        }

        //Metodo per la calibrazione. Durante l'esecuzione di questo metodo vengono scartate le letture dai sensori
        private void CalibrateWiiMotePlus(WiimoteState ws)
        {
            int i = 0;
            if (calibrateCount != 0)
                i = calibrateCount - 1;

            // Each slot keeps one raw gyro reading. The averages become the zero offsets
            // subtracted from later angular readings.
            if (calibrateCount <= 20)
            {
                calibrationValuesX[i] = ws.MotionPlusState.RawValues.X;
                calibrationValuesY[i] = ws.MotionPlusState.RawValues.Y;
                calibrationValuesZ[i] = ws.MotionPlusState.RawValues.Z;
                calibrateCount = calibrateCount + 1;
            }
            else
            {
                calibrate = false;
                calibrationValueX = calibrationValuesX.Average();
                calibrationValueY = calibrationValuesY.Average();
                calibrationValueZ = calibrationValuesZ.Average();

            }
        }

        /*Metodo principale che gestisce sia la calibrazione, sia la gestione del movimento della wiimote*/
        public void wm_WiimoteChanged(object sender, WiimoteChangedEventArgs args)
        {
            WiimoteState ws = args.WiimoteState;

            //mostra sulla label di testo se il pulsante B è stato premuto
            if (ws.ButtonState.B)
            {
                // Holding B only arms the flag. BreakAll is sent once on release, and only when a
                // robot command target exists.
                breakAll = true;
                str = "button B: Start\n";
                roboM.externwriteOnLog(str);
            }
            else
            {//Gestione del pulsante Break
                if (nxc != null)
                {
                    if (breakAll == true)
                    {
                        breakAll = false;
                        command cmd = new command("BreakAll",0.5);
                        nxc.ParseCmd(cmd);
                        str = "BreakAll\n";
                        roboM.externwriteOnLog(str);
                    }
                }
            }

            //mostra la l'esecuzione dell'attacco dell'LEGO
            if (ws.ButtonState.Down)
            {
                // The attack flag latches, so holding Down sends a single Shake until the button
                // is released.
                if (attack == false)
                {
                    attack = true;
                    command cmd = new command("Shake",0.5);
                    if (nxc != null)
                        nxc.ParseCmd(cmd);
                    str = "button down: Pressed\n";
                    roboM.externwriteOnLog(str);
                    str = "Attack\n";
                    roboM.externwriteOnLog(str);
                }

            }
            else if (attack == true && (!ws.ButtonState.Down))
            {
                attack = false;
            }

            /*Calcolo dei nuovi valori per la calibrazione*/
            if (calibrate == true)
                CalibrateWiiMotePlus(ws);

            //Se non si sta registrando, quando si preme A inizia la registrazione
            if (recording == false)
            {
                // In training mode a new model is added for training. Otherwise a fresh
                // recognition model replaces the previous one.
                if (ws.ButtonState.A)
                {
                    str = "button A: start recording\n";
                    if (roboM.training == true)
                        roboM.ExternCreateNewModel();
                    else
                        roboM.CreateNewRecognitionModel();

                    recording = true;
                    //lo indico in una label sul form
                    roboM.externwriteOnLog(str);

                }
            }
            else //se viene rilascitao il bottone A viene finita la registrazione
            {
                if (!ws.ButtonState.A)
                {
                    str = "button A: end recording\n";
                    recording = false;
                    startRecording = false;
                    roboM.externwriteOnLog(str);
                    // Se si sta lavorando in training stampa e interpola il modello, in recognition viene interpolato e trasferito alla rete neurale per l'effettiva computazione
                    if (roboM.training == true)
                    {
                            // The model is printed before it is interpolated, so the log shows the
                            // raw samples.
                            roboM.PrintLastModel();
                            roboM.InterpolateLastModel();
                        
                    }
                    else
                    {
                        // The recognition model must be interpolated before it is recognised,
                        // because recognition works on the MAX resampled points.
                        roboM.InterpolateRecognitionModel();
                        roboM.LastModelRecognition();
                    }
                    //Reset dei valori
                    accelX = 0;
                    accelY = 0;
                    accelZ = 0;
                    angleX = 0;
                    angleY = 0;
                    angleZ = 0;
                    contR = 0;
                }

            }

            //quando ci troviamo nello stato di registrazione
            if (recording == true)
            {
                //Primo passo, si legge dai sensori un valore di accelerazione 
                if (contR == 0) 
                {
                    // These are baseline values. startRecording is set only in the else branch, so
                    // the first frame is never stored.
                    accelX = ws.AccelState.Values.X;
                    accelY = ws.AccelState.Values.Y;
                    accelZ = ws.AccelState.Values.Z;
                    angleX = ws.MotionPlusState.RawValues.Z;
                    angleY = ws.MotionPlusState.RawValues.X;
                    angleZ = ws.MotionPlusState.RawValues.Y;
                    contR = contR + 1;

                }//Nelle letture successive viene letto ad ogni ciclo un valore di accelerazione, questo perchè quando si inizia il movimento ci sono variazioni su almeno un canale dell'accelerometro,
                else//che possono alterare le successive variazioni dell'accelerazione, falsando la lettura
                {

                    // Storing starts when any axis's magnitude exceeds its baseline magnitude by
                    // more than 0.4. After that it continues until A is released, even if the
                    // motion settles.
                    if (Math.Abs(ws.AccelState.Values.X) > Math.Abs(accelX) + kFilteringFactor || Math.Abs(ws.AccelState.Values.Y) > Math.Abs(accelY) + kFilteringFactor || Math.Abs(ws.AccelState.Values.Z) > Math.Abs(accelZ) + kFilteringFactor)
                        startRecording = true; //  quando almeno un canale legge una accelerazione superiore al valore di soglia parte la memorizzazione dei valori

                }


               // una volta inizata la registrazione dei valori vengovo sempre memorizzati
                if (startRecording == true)
                {
                    /* Normalizzazione dei valori di velocità angolare. E' possibile modificare la sensibilità a F.S. diversi cambiando i denominatori ( i valori in gradi sono: 800 / 200/ 300 )*/
                    if (ws.MotionPlusState.PitchFast == true)
                        angleY = (ws.MotionPlusState.RawValues.X - calibrationValueX) / 5 * 0.01;
                    else if (ws.MotionPlusState.PitchFast == false)
                        angleY = (ws.MotionPlusState.RawValues.X - calibrationValueX) / 20 * 0.01;

                    // Fast mode divides the offset-corrected reading by 500 and slow mode by 2000,
                    // a 4:1 scale. For example, a corrected reading of 1000 becomes 2.0 fast or
                    // 0.5 slow.
                    if (ws.MotionPlusState.RollFast == true)
                        angleZ = (ws.MotionPlusState.RawValues.Y - calibrationValueY) / 5 * 0.01;
                    else if (ws.MotionPlusState.RollFast == false)
                        angleZ = (ws.MotionPlusState.RawValues.Y - calibrationValueY) / 20 * 0.01;

                    // The raw Z gyro channel feeds angleX and is corrected with the Z offset. Y
                    // feeds angleZ and X feeds angleY.
                    if (ws.MotionPlusState.YawFast == true)
                        angleX = (ws.MotionPlusState.RawValues.Z - calibrationValueZ) / 5 * 0.01;
                    else if (ws.MotionPlusState.YawFast == false)
                        angleX = (ws.MotionPlusState.RawValues.Z - calibrationValueZ) / 20 * 0.01;

                    /* Valori letti dalla wiimote vengono scritti nella lista dei modelli in fase di training o nell'ultimo modello
                   * compatto della fase di recognition
                   */
                    if (roboM.training == true)
                        roboM.WriteCoordsInModel(ws.AccelState.Values.X, ws.AccelState.Values.Y, ws.AccelState.Values.Z,
                                                 ws.MotionPlusState.RollFast, ws.MotionPlusState.PitchFast, ws.MotionPlusState.YawFast,
                                                 angleX, angleY, angleZ);

                    else
                        roboM.WriteCoordsInRecognitionModel(ws.AccelState.Values.X, ws.AccelState.Values.Y, ws.AccelState.Values.Z,
                                                              ws.MotionPlusState.RollFast, ws.MotionPlusState.PitchFast, ws.MotionPlusState.YawFast,
                                                              angleX, angleY, angleZ);
                }
            }

        }
    }
}
