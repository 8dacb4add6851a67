/*
 * Holds a recognized gesture name with an interpolation ratio, both fixed at construction;
 * nxtCommand dispatches on the name.
 */
using System;

namespace RobowiiL
{
    public class command
    {
        String classifierName;
        double interpolationRatio;
        public command(String PclassifierName, double PinterpolationRatio)
        {
            classifierName = PclassifierName;
            interpolationRatio = PinterpolationRatio;
        }
        public String GetName()
        {
            return classifierName;
        }
        public double GetInterpolationRatio()
        {
            return interpolationRatio;
        }
    }
}
