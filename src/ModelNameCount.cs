using System;

/* ******************CLASSE MODELNAMECOUNT**************************
 * La classe permette il conteggio del numero di volte in cui  è stato realizzato un particolare movimento durante una sessione di training, così da avere un'indicazione di quali mosse non siano state ripetute
 * sufficientemente
 *
 */
 
namespace RobowiiL
{
    /// <summary>
    /// Tracks how many samples of one move were recorded in a training session, so under-repeated
    /// moves can be spotted.
    /// </summary>
    class ModelNameCount
    {
        private String name;
        private int count;
        /*Costruttore */
        public ModelNameCount(String name)
        {
            this.name = name;
            count = 0;
        }

        public String GetName()
        {
            return name;
        }
        public int GetCount()
        {
            return count;
        }
        
        /// <summary>
        /// Called once per recorded repetition. The count starts at zero for each new name.
        /// </summary>
        public void IncrementCount()
        {
            count++;
        }
    }
}
