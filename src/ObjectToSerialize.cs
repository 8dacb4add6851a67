using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace RobowiiL
{
    // File di scrittura ed attraverso il metodo Serialize di di una lista di modelli
    [Serializable()]
    public class ObjectToSerialize : ISerializable
    {
        /// <summary>
        /// Stays null when this object is built with the empty constructor until Models is
        /// assigned.
        /// </summary>
        private List<Model> model;

        public List<Model> Models
        {
            get { return model; }
            set { model = value; }
        }

        //Costruttore vuoto
        public ObjectToSerialize()
        {
        }

        //CostructorSerializationInfo e StreamingContext sono implementati in maniera tale da poter serializzare la classe a run time
        public ObjectToSerialize(SerializationInfo info, StreamingContext ctxt)
        {
            //Get the values from info and assign them to the appropriate properties

            model = (List<Model>)info.GetValue("Model", typeof(List<Model>));
        }
        
        /// <summary>
        /// The key "Model" must match the one read in the serialization constructor.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {//You can use any custom name for your name-value pair. But make sure you
            // read the values with the same name. For ex:- If you write EmpId as "EmployeeId" 
            // then you should read the same with "EmployeeId"


            info.AddValue("Model", model);
            
           }
    }
}
