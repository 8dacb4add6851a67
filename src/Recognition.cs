/*
 * Classifies a recorded gesture by comparing it, sample by sample, with every stored model in the
 * list given at construction and voting over the K nearest. KNNRecognition gives each sample one
 * vote for the model that beats the running best on both X, Y, Z distance and speed distance.
 * KNNRecognitionMatrix instead ranks models separately by the two distances at each sample, gives
 * weighted votes K, K-1, ..., 1 to the ranked models, and reconciles the two rankings by model
 * name. Each entry point clears its own vote arrays on entry, so one call's votes do not carry
 * into the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RobowiiL
{
    public class Recognition
    {
        /// <summary>
        /// Reference models; the three vote arrays are sized from its count at construction and
        /// never resized, so votes are addressed by list index.
        /// </summary>
        private List<Model> ModelList;
        private double[] indexCount;
        private double[] accelIndexCount;
        private double[] gyroIndexCount;
        /// <summary>
        /// Number of ranks voted on and picked; 3 unless the second constructor sets it. It must be
        /// at least 1, because rank 0 is read unconditionally when names are tallied.
        /// </summary>
        private int K = 3;
        /// <summary>
        /// Name tallies rebuilt on each call: realModel by KNNRecognition, the other two by
        /// KNNRecognitionMatrix.
        /// </summary>
        private List<ModelNameCount> realModel = new List<ModelNameCount>();
        private List<ModelNameCount> realAccelModel = new List<ModelNameCount>();
        private List<ModelNameCount> realGyroModel = new List<ModelNameCount>();

        public Recognition(List<Model> ModelList)
        {
            this.ModelList = ModelList;
            indexCount = new double[ModelList.Count];
            accelIndexCount = new double[ModelList.Count];
            gyroIndexCount = new double[ModelList.Count];
        }
        public Recognition(List<Model> ModelList,int k)
        {
            this.ModelList = ModelList;
            indexCount = new double[ModelList.Count];
            accelIndexCount = new double[ModelList.Count];
            gyroIndexCount = new double[ModelList.Count];
            K = k;
        }


        /// <summary>
        /// Turns the rank table into weighted votes: the model at rank q at a sample gets K - q, so
        /// with K = 3 the nearest earns 3, the second 2 and the third 1. Votes are summed over all
        /// samples; slots still holding -1 add nothing.
        /// </summary>
        private void FindClassModel(int[][] minAccelDistanceOfModels, int[][] minGyroDistanceOfModels)
        {
            
            int coord = 0;
            int index = 0;
            

            for (int q = 0; q < K; q++)
            {
                coord = 0;
                for (; coord < Model.MAX; coord++)
                {
                    if (minAccelDistanceOfModels[q][coord] != (-1)) 
                    {
                        index = minAccelDistanceOfModels[q][coord];
                        accelIndexCount[index] = accelIndexCount[index] + (K-q);
                    }

                    if (minGyroDistanceOfModels[q][coord] != (-1)) 
                    { 
                        index = minGyroDistanceOfModels[q][coord];
                        gyroIndexCount[index] = gyroIndexCount[index] + (K - q);
                    }
                }
            }
        }
        /// <summary>
        /// Smallest value in column index over one row per model; FindMax below mirrors it for the
        /// largest.
        /// </summary>
        private double FindMin(double[][] array, int index)
        {
            int numModels = ModelList.Count;
            double min = array[0][index];

            for (int i = 1; i < numModels; i++)
            {
                if (array[i][index] < min)
                    min = array[i][index];
            }
            return min;
        }
        private double FindMax(double[][] array, int index)
        {
            int numModels = ModelList.Count;
            double max = array[0][index];

            for (int i = 1; i < numModels; i++)
            {
                if (array[i][index] > max)
                    max = array[i][index];
            }
            return max;
        }
        private void InizializeDistanceModel(int[][] minAccelDistanceOfModels, int[][] minGyroDistanceOfModels)
        {
            for (int i = 0; i < K; i++)
            {
                for (int j = 0; j < Model.MAX; j++) 
                {
                    minAccelDistanceOfModels[i][j]= (-1);
                    minGyroDistanceOfModels[i][j] = (-1);
                }
            }
        }
        /// <summary>
        /// Builds, for each sample, the K nearest model indices separately for the accel and gyro
        /// matrices. Each round finds the column minimum and maximum, records the model equal to
        /// the minimum at rank q and overwrites its distance with the maximum, so the next round
        /// finds the next smallest. Example with distances 2, 5, 1, 7 and K = 3: ranks become
        /// models 2, 0, 1. When several models share the minimum, the slot keeps the last of them
        /// and all are lifted. Both matrices are modified in place.
        /// </summary>
        private void FindMinimumValueForEveryPoint(double[][] accelDistanceOfModels, double[][] gyroDistanceOfModels)
        {
            int coord = 0;
            int index = 0;
            int numModels = ModelList.Count;
            double accelDistance;
            double accelMin;
            double accelMax;
            double gyroDistance;
            double gyroMin;
            double gyroMax;
            int[][] minAccelDistanceOfModels = new int[K][];
            int[][] minGyroDistanceOfModels = new int[K][];

            for(int i = 0; i < K; i++)
            {
                minAccelDistanceOfModels[i] = new int[Model.MAX];
                minGyroDistanceOfModels[i] = new int[Model.MAX];
            }
            InizializeDistanceModel(minAccelDistanceOfModels,minGyroDistanceOfModels);

            

            for (; coord < Model.MAX; coord++)
            {
                for (int q = 0; q < K; q++)
                {
                    accelMin = FindMin(accelDistanceOfModels, coord);
                    gyroMin = FindMin(gyroDistanceOfModels, coord);
                    accelMax = FindMax(accelDistanceOfModels, coord);
                    gyroMax = FindMax(gyroDistanceOfModels, coord);
                    for (index = 0; index < ModelList.Count; index++)
                    {

                        accelDistance = accelDistanceOfModels[index][coord];
                        gyroDistance = gyroDistanceOfModels[index][coord];

                        if (accelDistance == accelMin)
                        {
                            accelDistanceOfModels[index][coord] = accelMax;
                            minAccelDistanceOfModels[q][coord] = index;
                        }

                        if (gyroDistance == gyroMin)
                        {
                            gyroDistanceOfModels[index][coord] = gyroMax;
                            minGyroDistanceOfModels[q][coord] = index;
                        }
                    }

                }
            }

            FindClassModel(minAccelDistanceOfModels,minGyroDistanceOfModels);
        }

        /// <summary>
        /// Ranked-vote entry point. For every stored model and sample 0..Model.MAX-1 it fills one
        /// matrix with the Euclidean distance of X, Y, Z values and one with that of speed values,
        /// then ranks, votes, picks the K most voted models per table and resolves them by name.
        /// Stored models and the input need at least Model.MAX samples.
        /// </summary>
        public string KNNRecognitionMatrix(Model model)
        {
            double xM;
            double yM;
            double zM;
            double xsM;
            double ysM;
            double zsM;
            int coord = 0;
            int index = 0;
            double accelDiff = 0;
            double gyroDiff = 0;
            double[][] accelDistanceOfModels = new double[ModelList.Count][];
            double[][] gyroDistanceOfModels = new double[ModelList.Count][];
            // The count arrays persist across calls, so the previous call's votes are dropped
            // here.
            Array.Clear(accelIndexCount, 0, accelIndexCount.Length);
            Array.Clear(gyroIndexCount, 0, gyroIndexCount.Length);

            index = 0;
            for (; index < ModelList.Count; index++)
            {
                Model tmpModel = ModelList[index];
                accelDistanceOfModels[index] = new double[Model.MAX];
                gyroDistanceOfModels[index] = new double[Model.MAX];

                coord = 0;
                for (; coord < Model.MAX; coord++)
                {

                    xM = model.GetX(coord);
                    yM = model.GetY(coord);
                    zM = model.GetZ(coord);
                    xsM = model.GetXSpeed(coord);
                    ysM = model.GetYSpeed(coord);
                    zsM = model.GetZSpeed(coord);

                    accelDiff = CoordDistance(xM, yM, zM, tmpModel.GetX(coord), tmpModel.GetY(coord), tmpModel.GetZ(coord));
                    gyroDiff = SpeedDistance(xsM, ysM, zsM, tmpModel.GetXSpeed(coord), tmpModel.GetYSpeed(coord), tmpModel.GetZSpeed(coord));

                    accelDistanceOfModels[index][coord] = accelDiff;
                    gyroDistanceOfModels[index][coord] = gyroDiff;
                    


                }
            }

            FindMinimumValueForEveryPoint(accelDistanceOfModels, gyroDistanceOfModels);
            int[] accelIndex = ThreeMax(accelIndexCount);
            int[] gyroIndex = ThreeMax(gyroIndexCount);
            return ModelRecognition(accelIndex, gyroIndex);

        }

        /// <summary>
        /// Returns K indices in falling vote order by repeatedly taking the first index equal to
        /// the current maximum and zeroing it, so ties go to the lower index and the passed array
        /// is consumed. Example: counts 4, 9, 4 give 1, 0, 2.
        /// </summary>
        private int[] ThreeMax(double[] count)
        {
            int[] ret = new int[K];

            int j = 0;
            for (int q = 0; q < K; q++)
            {
                j = 0;
                for (; j < count.Length; j++)
                {

                    if (count[j] == count.Max())
                    {
                        ret[q] = j;
                        count[j] = 0;
                        break;
                    }


                }
            }
            return ret;
        }
        /// <summary>
        /// Several stored models may share a name, so each ranking is tallied by name. The first
        /// gyro name with the top gyro tally that also occurs among accel names wins; otherwise the
        /// first accel name with the top accel tally occurring among gyro names. Example: accel
        /// names A, B, B and gyro names C, C, B: C is absent from accel, then B is present in gyro,
        /// so B.
        /// </summary>
        private string ModelRecognition(int[] accelIndex, int[] gyroIndex)
        {
            realAccelModel.Clear();
            realGyroModel.Clear();
            realAccelModel.Add(new ModelNameCount(ModelList[accelIndex[0]].GetName()));
            realGyroModel.Add(new ModelNameCount(ModelList[gyroIndex[0]].GetName()));
            realAccelModel[0].IncrementCount();
            realGyroModel[0].IncrementCount();

            for (int q = 1; q < K; q++)
            {
                EqualModel(realAccelModel, accelIndex, q);
                EqualModel(realGyroModel, gyroIndex, q);
            }
            int accelCount = 0, gyroCount=0;

            foreach (ModelNameCount modelName in realAccelModel)
            {
                if(modelName.GetCount()>accelCount)
                    accelCount = modelName.GetCount();
            } 
            foreach (ModelNameCount modelName in realGyroModel)
            {
                if (modelName.GetCount() > gyroCount)
                    gyroCount = modelName.GetCount();
            }

            string retmodel = null;
            // The retmodel test in the outer condition ends the scan after a match, since break
            // only leaves the inner loop.
            for (int j = 0; j < realGyroModel.Count && retmodel == null; j++)
            {
                int tmp = realGyroModel[j].GetCount();
                for (int k = 0; k < realAccelModel.Count; k++)
                {
                    if (tmp == gyroCount && realAccelModel[k].GetName() == realGyroModel[j].GetName())
                    {
                        retmodel = realGyroModel[j].GetName();
                        break;
                    }

                }
            }

            if (retmodel != null) return retmodel;

            for (int j = 0; j < realAccelModel.Count; j++)
            {
                int tmp = realAccelModel[j].GetCount();
                for (int k = 0; k < realGyroModel.Count; k++)
                {
                    if (tmp == accelCount && realGyroModel[k].GetName() == realAccelModel[j].GetName())
                    {
                        return realAccelModel[j].GetName();
                    }

                }
            }
            // Reached when no top-tallied name of either list appears in the other.
            return "Recognition Failed";
            
        }
        /// <summary>
        /// Adds one to the tally for the name of ModelList[index[j]], appending a new entry when
        /// that name is absent; the break keeps found true after a match.
        /// </summary>
        private void EqualModel(List<ModelNameCount> real, int[]index, int j)
        {
            bool found = false;
            for (int i = 0; i < real.Count; i++)
            {
                found = false;

                if (real[i].GetName() == ModelList[index[j]].GetName())
                {
                    real[i].IncrementCount();
                    found = true;
                    break;
                }

            }
            if (!found)
            {
                real.Add(new ModelNameCount(ModelList[index[j]].GetName()));
                real[real.Count - 1].IncrementCount();

            }
        }

        /// <summary>
        /// Single-vote variant. At each sample the winner starts as model 0 and is replaced only by
        /// a model strictly closer on both distances at once, so a model closer on just one loses.
        /// After all samples the K most voted indices, ties to the lower index, go to
        /// LastModelRecognitionProva. ModelList needs at least one model, since ModelList[0] is
        /// read unconditionally.
        /// </summary>
        public string KNNRecognition(Model model)
        {
            double xM, yM, zM, xsM, ysM, zsM;
            bool rollM, pitchM, yawM;
            int coord = 0;
            int index = 0;
            int minIndex = 0;
            double minCoordDiff = 0;
            double minSpeedDiff = 0;
            double coordDiff = 0;
            double speedDiff = 0;
            Array.Clear(indexCount, 0, indexCount.Length);

            for (coord = 0; coord < Model.MAX; coord++)
            {
                xM = model.GetX(coord);
                yM = model.GetY(coord);
                zM = model.GetZ(coord);
                rollM = model.GetRoll(coord);
                pitchM = model.GetPitch(coord);
                yawM = model.GetYaw(coord);
                xsM = model.GetXSpeed(coord);
                ysM = model.GetYSpeed(coord);
                zsM = model.GetZSpeed(coord);

                Model tmpModel = ModelList[0];
                minIndex = 0;

                minCoordDiff = CoordDistance(xM, yM, zM, tmpModel.GetX(coord), tmpModel.GetY(coord), tmpModel.GetZ(coord));
                minSpeedDiff = SpeedDistance(xsM, ysM, zsM, tmpModel.GetXSpeed(coord), tmpModel.GetYSpeed(coord), tmpModel.GetZSpeed(coord));

                index = 1;
                for (; index < ModelList.Count; index++)
                {
                    tmpModel = ModelList[index];
                    coordDiff = CoordDistance(xM, yM, zM, tmpModel.GetX(coord), tmpModel.GetY(coord), tmpModel.GetZ(coord));
                    speedDiff = SpeedDistance(xsM, ysM, zsM, tmpModel.GetXSpeed(coord), tmpModel.GetYSpeed(coord), tmpModel.GetZSpeed(coord));


                    if ((coordDiff < minCoordDiff) && speedDiff < minSpeedDiff)
                    {
                        minIndex = index;
                        minSpeedDiff = speedDiff;
                        minCoordDiff = coordDiff;
                    }

                }
                indexCount[minIndex]++;
            }

            // Same selection as ThreeMax, zeroing indexCount at each chosen index.
            int[] ret = new int[K];
            int j = 0;
            for (int q = 0; q < K; q++)
            {
                j = 0;
                for (; j < indexCount.Length; j++)
                {

                    if (indexCount[j] == indexCount.Max())
                    {
                        ret[q] = j;
                        indexCount[j] = 0;
                        break;
                    }


                }
            }
            return LastModelRecognitionProva(ret);
        }

        /// <summary>
        /// Tallies names in the order given and returns the first name with the highest tally, so a
        /// tie goes to the name ranked first. Example: names A, B, B give B; names A, B, C give A.
        /// index needs at least one entry.
        /// </summary>
        public string LastModelRecognitionProva(int[] index)
        {
            bool found = false;
            realModel.Clear();

            realModel.Add(new ModelNameCount(ModelList[index[0]].GetName()));
            realModel[0].IncrementCount();

            int j;
            for (int i = 1; i < index.Length; i++)
            {

                for (j = 0; j < realModel.Count; j++)
                {
                    found = false;

                    if (realModel[j].GetName() == ModelList[index[i]].GetName())
                    {
                        realModel[j].IncrementCount();
                        found = true;
                        break;
                    }
                    
                }
                if (!found)
                {
                    realModel.Add(new ModelNameCount(ModelList[index[i]].GetName()));
                    realModel[realModel.Count - 1].IncrementCount();
                    
                }
            }
            int count = 0;
            foreach (ModelNameCount modelName in realModel)
            {
                if (modelName.GetCount() > count)
                    count = modelName.GetCount();
            }
            foreach (ModelNameCount modelName in realModel)
            {
                if (modelName.GetCount() == count)
                    return modelName.GetName();
            }
            return "";
        }

        /// <summary>
        /// Euclidean distance between two three-component points; (0, 0, 0) and (3, 4, 0) give 5.
        /// SpeedDistance computes the same for speed values.
        /// </summary>
        private double CoordDistance(double xModel, double yModel, double zModel, double xLModel, double yLModel, double zLModel)
        {

            return Math.Sqrt((xModel - xLModel) * (xModel - xLModel) + (yModel - yLModel) * (yModel - yLModel) + (zModel - zLModel) * (zModel - zLModel));
        }
        /// <summary>
        /// Counts how many of the three flag pairs agree, from 0 to 3, so a larger result means
        /// more alike.
        /// </summary>
        private int GyroscopeDistance(bool rollModel, bool pitchModel, bool yawModel, bool rollLModel, bool pitchLModel, bool yawLModel)
        {
            int equality = 0;
            if (rollModel == rollLModel)
                equality++;
            if (pitchModel == pitchLModel)
                equality++;
            if (yawModel == yawLModel)
                equality++;

            return equality;
        }
        private double SpeedDistance(double speedXModel, double speedYModel, double speedZModel, double speedXLModel, double speedYLModel, double speedZLModel)
        {

            return Math.Sqrt((speedXModel - speedXLModel) * (speedXModel - speedXLModel) + (speedYModel - speedYLModel) * (speedYModel - speedYLModel) + (speedZModel - speedZLModel) * (speedZModel - speedZLModel));
        }

    }
}
