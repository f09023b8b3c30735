namespace DalneRia.UI
{
    /// <summary>
    ///  A vehicle object property is used to expose a typed
    ///  value that makes up part of a vehicle.
    /// </summary>
    public class VehicleObjectProperty<T> : VehicleObjectProperty
    {
        public T Value
        {
            set { ObjectValue = value; }
            // Throws if the stored object is not a T, or is null when T is a value type.
            get { return (T)ObjectValue; }

        }

        /// <summary>
        /// Starts at default(T): null for reference types, zero for numbers.
        /// </summary>
        public VehicleObjectProperty(string name)
            : base(name, default(T))
        { }

        public VehicleObjectProperty(string name, T value)
            : base(name, value)
        { }
    }
}
