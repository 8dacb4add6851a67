/* *************CLASS MODEL*********************
 * Model: molello da utilizzare per la classificazione dei dati dall'accelerometro. Ogni molello possiede un nome, utilizzato
 * nella fase di addestramento per poter identificare il movimento e confrontarlo con i dati rilevati nella fase di riconoscimento.
 * La classe è costruita in modo da contenere un numero di valori variabile compreso tra 0 e 250, così da poter interpolare la
 * sequenza di dati per esattamente 250 valori, al fine di eliminare la variabilità introdotta dalla velocità con cui è stato eseguito
 * il movimento
 ***********************************************************/

using System;
using System.Linq;
using System.Runtime.Serialization;

namespace RobowiiL
{
    [Serializable()]
    public class Model : ISerializable
    {

        /// <summary>
        /// Every per-sample array is allocated at this fixed length, so count, not the array
        /// length, tells how many raw samples are valid.
        /// </summary>
        public const int MAX = 250; //MAX numero di punti per cui eseguire l'interpolazione

        private String classifierName; //nome della mossa 

        private double[] XaccSens; // coordinate X dei vari punti non interpolati
        private double[] YaccSens; // coordinate Y dei vari punti non interpolati
        private double[] ZaccSens; // coordinate Z dei vari punti non interpolati

        private double[] XaccInter; // coordinate X dei vari punti interpolati
        private double[] YaccInter; // coordinate Y dei vari punti interpolati
        private double[] ZaccInter; // coordinate Z dei vari punti interpolati

        private Boolean[] rollSens; /* vettori che indicano per ogni punto non interpolato, se si sono verificati i movimenti 
                                       * di roll pitch e yaw
                                       */
        private Boolean[] pitchSens;
        private Boolean[] yawSens;

        private Boolean[] rollInter; /* vettori che indicano per ogni punto interpolato, se si sono verificati i movimenti 
                                       * di roll pitch e yaw
                                       */

        private Boolean[] pitchInter;
        private Boolean[] yawInter;

        private double[] speedXSens;/* Valori non interpolati della velocità angolare */
        private double[] speedYSens;
        private double[] speedZSens;

        private double[] speedXInter;/*Valori  interpolati della velocità angolare */
        private double[] speedYInter;
        private double[] speedZInter;

        /// <summary>
        /// Equals count / MAX, so a 100-sample gesture gives 0.4 and a full 250-sample one gives 1.
        /// </summary>
        private double interpolationRatio; // rapporto fra il numero di punti e MAX
        private int count; //numero dei punti acquisiti


        /// <summary>
        /// All arrays are allocated here at length MAX, and the interpolated ones start as zeros.
        /// Interpolate reads earlier interpolated slots, so this sizing must stay in step with MAX.
        /// </summary>
        private void initializeComponent()
        {
            XaccSens = new double[MAX];
            YaccSens = new double[MAX];
            ZaccSens = new double[MAX];

            XaccInter = new double[MAX];
            YaccInter = new double[MAX];
            ZaccInter = new double[MAX];

            rollSens = new Boolean[MAX];
            pitchSens = new Boolean[MAX];
            yawSens = new Boolean[MAX];

            rollInter = new Boolean[MAX];
            pitchInter = new Boolean[MAX];
            yawInter = new Boolean[MAX];

            speedXSens = new double[MAX];
            speedYSens = new double[MAX];
            speedZSens = new double[MAX];

            speedXInter = new double[MAX];
            speedYInter = new double[MAX];
            speedZInter = new double[MAX];

            interpolationRatio = 1;
            count = 0;


        }

        public Model()
        {
            initializeComponent();
        }
        /// <summary>
        /// The name is what ties a recorded gesture to its move during training and recognition.
        /// </summary>
        public Model(String PclassifierName)
        {
            classifierName = PclassifierName;
            initializeComponent();
        }

        // CostructorSerializationInfo e StreamingContext sono implementati in maniera tale da poter serializzare la classe nel caso la si utilizzi per lo script del training
        /// <summary>CostructorSerializationInfo e StreamingContext sono implementati in maniera tale da poter serializzare la classe nel caso la si utilizzi per lo script del training</summary>
        public Model(SerializationInfo info, StreamingContext ctxt)
        {
            //Get the values from info and assign them to the appropriate properties
            classifierName = (String)info.GetValue("ClassifierName", typeof(String));

            // The keys read here must match the ones written in GetObjectData exactly, or
            // deserialization fails for that field.
            XaccSens = (double[])info.GetValue("XaccSens", typeof(double[]));
            YaccSens = (double[])info.GetValue("YaccSens", typeof(double[]));
            ZaccSens = (double[])info.GetValue("ZaccSens", typeof(double[]));

            XaccInter = (double[])info.GetValue("XaccInter", typeof(double[]));
            YaccInter = (double[])info.GetValue("YaccInter", typeof(double[]));
            ZaccInter = (double[])info.GetValue("ZaccInter", typeof(double[]));

            rollSens = (Boolean[])info.GetValue("rollSens", typeof(Boolean[]));
            pitchSens = (Boolean[])info.GetValue("pitchSens", typeof(Boolean[]));
            yawSens = (Boolean[])info.GetValue("yawSens", typeof(Boolean[]));

            rollInter = (Boolean[])info.GetValue("rollInter", typeof(Boolean[]));
            pitchInter = (Boolean[])info.GetValue("pitchInter", typeof(Boolean[]));
            yawInter = (Boolean[])info.GetValue("yawInter", typeof(Boolean[]));

            speedXSens = (double[])info.GetValue("speedXSens", typeof(double[]));
            speedYSens = (double[])info.GetValue("speedYSens", typeof(double[]));
            speedZSens = (double[])info.GetValue("speedZSens", typeof(double[]));

            speedXInter = (double[])info.GetValue("speedXInter", typeof(double[]));
            speedYInter = (double[])info.GetValue("speedYInter", typeof(double[]));
            speedZInter = (double[])info.GetValue("speedZInter", typeof(double[]));

            interpolationRatio = (double)info.GetValue("interpolationRatio", typeof(double));
            count = (int)info.GetValue("count", typeof(int));


           
        }
        /// <summary>CostructorSerializationInfo e StreamingContext sono implementati in maniera tale da poter serializzare la classe nel caso la si utilizzi per lo script del training</summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            //You can use any custom name for your name-value pair. But make sure you
            // read the values with the same name. For ex:- If you write EmpId as "EmployeeId" 
            // then you should read the same with "EmployeeId"

            info.AddValue("ClassifierName", classifierName);

            // These keys are read back by the serialization constructor. Renaming one here without
            // renaming it there breaks loading of saved models.
            info.AddValue("XaccSens", XaccSens);
            info.AddValue("YaccSens", YaccSens);
            info.AddValue("ZaccSens", ZaccSens);

            info.AddValue("XaccInter", XaccInter);
            info.AddValue("YaccInter", YaccInter);
            info.AddValue("ZaccInter", ZaccInter);

            info.AddValue("rollSens", rollSens);
            info.AddValue("pitchSens", pitchSens);
            info.AddValue("yawSens", yawSens);
            
            info.AddValue("rollInter", rollInter);
            info.AddValue("pitchInter", pitchInter);
            info.AddValue("yawInter", yawInter);

            info.AddValue("speedXSens", speedXSens);
            info.AddValue("speedYSens", speedYSens);
            info.AddValue("speedZSens", speedZSens);

            info.AddValue("speedXInter", speedXInter);
            info.AddValue("speedYInter", speedYInter);
            info.AddValue("speedZInter", speedZInter);

            info.AddValue("interpolationRatio", interpolationRatio); 
            info.AddValue("count", count);
        }



        /// <summary>
        ///  Aggiunge un nuovo punto all'array limitando la lunghezza a MAX
        /// </summary>
        /// <param name="x">coordinata x del punto</param>
        /// <param name="y">coordinata y del punto</param>
        /// <param name="z">coordinata z del punto</param>
        public void AddValue(double x, double y, double z)
        {
            // Once MAX samples are stored, further samples are dropped silently, so a long gesture
            // keeps only its first 250 readings.
            if (count > MAX-1) return;
            XaccSens[count]= x;
            YaccSens[count] = y;
            ZaccSens[count] = z;
            count++;
        }

        /// <summary>
        /// This overload leaves the angular-speed slots at their initial zeros.
        /// </summary>
        public void AddValue(double x, double y, double z, Boolean roll, Boolean pitch, Boolean yaw)
        {
            if (count > MAX - 1) return;
            XaccSens[count] = x;
            YaccSens[count] = y;
            ZaccSens[count] = z;
            rollSens[count] = roll;
            pitchSens[count] = pitch;
            yawSens[count] = yaw;
            count++;
        }

        /// <summary>
        /// This is the overload WiiControl feeds through RoboMain. Each call stores one reading,
        /// with its three flags and three angular speeds, at the same index.
        /// </summary>
        public void AddValue(double x, double y, double z, Boolean roll, Boolean pitch, Boolean yaw,
                                              double speedX, double speedY, double speedZ)
        {
            if (count > MAX - 1) return;
            XaccSens[count] = x;
            YaccSens[count] = y;
            ZaccSens[count] = z;
            rollSens[count] = roll;
            pitchSens[count] = pitch;
            yawSens[count] = yaw;
            speedXSens[count] = speedX;
            speedYSens[count] = speedY;
            speedZSens[count] = speedZ;
            count++;
        }

        public String GetName()
        {
            return classifierName;
        }

    /*Restituzione delle coordinate interpolate */
        public double GetX(int i)
        {
            return XaccInter[i];
        }
        /// <summary>
        /// Returns the internal array itself, not a copy, so changes made by a caller alter the
        /// model. The same holds for every array getter below.
        /// </summary>
        public double[] GetX()
        {
            return XaccInter;
        }

   /*Restituzione delle coordinate non interpolate */
        public double[] GetXF()
        {
            return XaccSens;
        }
        public double GetY(int i)
        {
            return YaccInter[i];
        }

        public double[] GetY()
        {
            return YaccInter;
        }
        public double[] GetYF()
        {
            return YaccSens;
        }
        public double GetZ(int i)
        {
            return ZaccInter[i];
        }

        public double[] GetZ()
        {
            return ZaccInter;
        }

        public double[] GetZF()
        {
            return ZaccSens;
        }

        /*Restituzione del roll interpolato */
        public Boolean GetRoll(int i)
        {
            return rollInter[i];
        }
        public Boolean[] GetRoll()
        {
            return rollInter;
        }

        /*Restituzione del roll non interpolato */
        public Boolean[] GetRollF()
        {
            return rollSens;
        }
        /*Restituzione del pitch interpolato */
        public Boolean GetPitch(int i)
        {
            return pitchInter[i];
        }
        public Boolean[] GetPitch()
        {
            return pitchInter;
        }
        /*Restituzione del pitch non interpolato */
        public Boolean[] GetPitchF()
        {
            return pitchSens;
        }/*Restituzione del yaw interpolato */
        public Boolean GetYaw(int i)
        {
            return yawInter[i];
        }
        public Boolean[] GetYaw()
        {
            return yawInter;
        }/*Restituzione del yaw non interpolato */
        public Boolean[] GetYawF()
        {
            return yawSens;
        }
        /* Restituzione della velocità X interpolata */
        public double GetXSpeed(int i)
        {
            return speedXInter[i];
        }
        public double[] GetXSpeed()
        {
            return speedXInter;
        }
        /* Restituzione della velocità X non interpolata */
        public double[] GetXSpeedF()
        {
            return speedXSens;
        }
        /* Restituzione della velocità Y interpolata */
        public double GetYSpeed(int i)
        {
            return speedYInter[i];
        }
        public double[] GetYSpeed()
        {
            return speedYInter;
        }
        /* Restituzione della velocità Y non interpolata */
        public double[] GetYSpeedF()
        {
            return speedYSens;
        }
        /* Restituzione della velocità Z interpolata */
        public double GetZSpeed(int i)
        {
            return speedZInter[i];
        }
        public double[] GetZSpeed()
        {
            return speedZInter;
        }
        /* Restituzione della velocità Z non interpolata */
        public double[] GetZSpeedF()
        {
            return speedZSens;
        }

        // Metodo utilizzato solo in fase di debug
        private void FakeValues()
        {
            count = 100;
            for (int k = 0; k < 100; k++)
            {
                double j = k;
                j = j/ 5;
                XaccSens[k] = 5 * Math.Sin (j);
                YaccSens[k] = j;
                ZaccSens[k] = 5 * Math.Cos( j);
            }
        }

        /// <summary>
        /// Resamples the count raw samples onto exactly MAX points, so gestures done at different
        /// speeds compare point by point. Interpolated point i maps to raw position i * count /
        /// MAX. For example, with count = 100 and i = 3, this gives j = 1 and t = 0.2.
        /// </summary>
        public void Interpolate()
        {
            interpolationRatio = count;
            interpolationRatio = interpolationRatio / MAX; //rapporto fra dimensione dell'array e il numero di punti per cui

            int j ; // indice di scorrimento dei punti non interpolati
            int i; // indice di scorrimento  dei punti interpolati
            double t; // varibile per il calcolo del valore dei punti interpolati
            double accelX1 = 0;//variazione di x fra un punto non interpolato e il successivo
            double accelX2 = 0;//variazione di x fra un punto non interpolato e il precedente
            double accelY1 = 0;
            double accelY2 = 0;
            double accelZ1 = 0;
            double accelZ2 = 0;
            
            double speedX1 = 0;
            double speedX2 = 0;
            double speedY1 = 0;
            double speedY2 = 0;
            double speedZ1 = 0;
            double speedZ2 = 0;

    // Calcolo di interpolazione utilizzato: interpolazione cubica con tau = 0.5
    // P(t) = (2 t^3 - 3t^2 + 1)*P_1+ (t^3 - 2t^2 + t)*m_1 + (-2t^3+ 3t^2)P_2+ (t^3 - t^2)*m_2
    // m_1 =  0.5 * (P_2 - P_0) ; m_2 = 0.5 * (P_3 - P_1) ; P_1 prima coordinata non interpolata; P_2 seconda coordinata non interpolata; 
    
            //Ciclo di calcolo del valore interpolato  di accelerazione e velocità angolare su un punto
            for (i = 0; i < MAX; i++)
            {
                // j is the raw sample at or before the position, and t is the fraction (0 to 1) of
                // the way toward j + 1.
                j = (int)(i * interpolationRatio);
                t = i * interpolationRatio - j;
                // Tangents are recomputed at the first point of each raw interval, so they stay
                // constant across one raw interval.
                if (i == 0 || j != (int)((i - 1) * interpolationRatio)) //calcolo del valore di m1 se si è a cavallo di 2 punti
                {
                    if (j == 0)
                    {

                        // At the first sample there is no earlier point, so the start tangent is
                        // the sample itself scaled by the ratio.
                        accelX1 = XaccSens[j] * interpolationRatio;
                        accelY1 = YaccSens[j] * interpolationRatio;
                        accelZ1 = ZaccSens[j] * interpolationRatio;
                        speedX1 = speedXSens[j] * interpolationRatio;
                        speedY1 = speedYSens[j] * interpolationRatio;
                        speedZ1 = speedZSens[j] * interpolationRatio;
                    }
                    else
                    {
                        // The previous interpolated value, not raw sample j - 1, serves as the
                        // earlier point. That is why the loop must run in increasing i.
                        accelX1 = (XaccSens[j] - XaccInter[i - 1]) * interpolationRatio;
                        accelY1 = (YaccSens[j] - YaccInter[i - 1]) * interpolationRatio;
                        accelZ1 = (ZaccSens[j] - ZaccInter[i - 1]) * interpolationRatio;
                        speedX1 = (speedXSens[j] - speedXInter[i - 1]) * interpolationRatio;
                        speedY1 = (speedYSens[j] - speedYInter[i - 1]) * interpolationRatio;
                        speedZ1 = (speedZSens[j] - speedZInter[i - 1]) * interpolationRatio;
                    }

                    // At the last raw sample there is no next sample, so the end tangent is zero.
                    if (j == (count - 1))
                    {
                        accelX2 = 0;
                        accelY2 = 0;
                        accelZ2 = 0;
                        speedX2 = 0;
                        speedY2 = 0;
                        speedZ2 = 0;

                    }
                    else if (j == 0)    //calcolo del valore di m2 se si è a cavallo di 2 punti
                    {
                        // For j == 0, XaccInter[j] is index 0 of the interpolated array.
                        accelX2 = (XaccSens[j + 1] - XaccInter[j]) * interpolationRatio;
                        accelY2 = (YaccSens[j + 1] - YaccInter[j]) * interpolationRatio;
                        accelZ2 = (ZaccSens[j + 1] - ZaccInter[j]) * interpolationRatio;
                        speedX2 = (speedXSens[j + 1] - speedXInter[j]) * interpolationRatio;
                        speedY2 = (speedYSens[j + 1] - speedYInter[j]) * interpolationRatio;
                        speedZ2 = (speedZSens[j + 1] - speedZInter[j]) * interpolationRatio;
                    }
                    else
                    {
                        accelX2 = (XaccSens[j + 1] - XaccInter[i - 1]) * interpolationRatio;
                        accelY2 = (YaccSens[j + 1] - YaccInter[i - 1]) * interpolationRatio;
                        accelZ2 = (ZaccSens[j + 1] - ZaccInter[i - 1]) * interpolationRatio;
                        speedX2 = (speedXSens[j + 1] - speedXInter[i - 1]) * interpolationRatio;
                        speedY2 = (speedYSens[j + 1] - speedYInter[i - 1]) * interpolationRatio;
                        speedZ2 = (speedZSens[j + 1] - speedZInter[i - 1]) * interpolationRatio;
                    }

                }
                 // caso ultimo punto, and every point after the last raw sample, which has no sample j + 1
                if (i == (MAX-1) || j == (count - 1))
                {
                    //Valori dell'accelerazione
                     XaccInter[i] = (2 * t * t * t - 3 * t * t+ 1) * XaccSens[j]+
                                            (t * t * t- 2 * t * t + t) * accelX1 +
                                            (-2 * t * t * t + 3 * t * t) * XaccSens[j]  +
                                            (t * t * t - t * t) * accelX2;

                    YaccInter[i] = (2 * t * t * t - 3 * t * t + 1) * YaccSens[j]+
                                          (t * t * t - 2 * t * t + t) * accelY1 +
                                          (-2 * t * t * t + 3 * t * t) * YaccSens[j]   +
                                          (t * t * t - t * t) * accelY2;

                     ZaccInter[i] = (2 * t * t * t - 3 * t * t + 1) * ZaccSens[j]+
                         (t * t * t- 2 * t * t + t) * accelZ1 +
                         (-2 * t * t * t + 3 * t * t) * ZaccSens[j] +
                         (t * t * t - t * t) * accelZ2;

                     //Valori della velocità angolare
                     speedXInter[i] = (2 * t * t * t - 3 * t * t + 1) * speedXSens[j] +
                                            (t * t * t - 2 * t * t + t) * speedX1 +
                                            (-2 * t * t * t + 3 * t * t) * speedXSens[j] +
                                            (t * t * t - t * t) * speedX2;

                     speedYInter[i] = (2 * t * t * t - 3 * t * t + 1) * speedYSens[j] +
                                          (t * t * t - 2 * t * t + t) * speedY1 +
                                          (-2 * t * t * t + 3 * t * t) * speedYSens[j] +
                                          (t * t * t - t * t) * speedY2;

                     speedZInter[i] = (2 * t * t * t - 3 * t * t + 1) * speedZSens[j] +
                                            (t * t * t - 2 * t * t + t) * speedZ1 +
                                            (-2 * t * t * t + 3 * t * t) * speedZSens[j] +
                                            (t * t * t - t * t) * speedZ2;
                }// tutti gli altri punti
                else
                {
                    // This is a cubic Hermite blend between raw samples j and j + 1. At t = 0 it
                    // returns sample j exactly.
                    XaccInter[i] = (2 * t * t * t - 3 * t * t + 1) * XaccSens[j] +
                        (t * t * t - 2 * t * t + t) * accelX1 +
                        (-2 * t * t * t + 3 * t * t) * XaccSens[j + 1] +
                        (t * t * t - t * t) * accelX2;

                    YaccInter[i] = (2 * t * t * t - 3 * t * t + 1) * YaccSens[j] +
                                           (t * t * t - 2 * t * t + t) * accelY1 +
                                           (-2 * t * t * t + 3 * t * t) * YaccSens[j + 1] +
                                           (t * t * t - t * t) * accelY2;

                    ZaccInter[i] = (2 * t * t * t - 3 * t * t + 1) * ZaccSens[j] +
                                            (t * t * t - 2 * t * t + t) * accelZ1 +
                                            (-2 * t * t * t + 3 * t * t) * ZaccSens[j + 1] +
                                           (t * t * t - t * t) * accelZ2;

                    speedXInter[i] =    (2 * t * t * t - 3 * t * t + 1) * speedXSens[j] +
                                            (t * t * t - 2 * t * t + t) * speedX1 +
                                            (-2 * t * t * t + 3 * t * t) * speedXSens[j + 1] +
                                            (t * t * t - t * t) * speedX2;

                    speedYInter[i] = (2 * t * t * t - 3 * t * t + 1) * speedYSens[j] +
                                           (t * t * t - 2 * t * t + t) * speedY1 +
                                           (-2 * t * t * t + 3 * t * t) * speedYSens[j + 1] +
                                           (t * t * t - t * t) * speedY2;

                    speedZInter[i] = (2 * t * t * t - 3 * t * t + 1) * speedZSens[j] +
                                            (t * t * t - 2 * t * t + t) * speedZ1 +
                                            (-2 * t * t * t + 3 * t * t) * speedZSens[j + 1] +
                                            (t * t * t - t * t) * speedZ2;
                }
                //Il roll è assegnato in maniera diversa, in quanto è un booleano
                rollInter[i] = rollSens[j];
                pitchInter[i] = pitchSens[j];
                yawInter[i] = yawSens[j];
                
            }
        }
    }
}
