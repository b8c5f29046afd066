namespace Marathon.Mobile.Model
{
    /// <summary>
    /// A way of moving (walk, run, bike, ...), bound to lists by Id and Name.
    /// </summary>
    public class TravelMethod
    {
        public TravelMethod(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; private set; }

        public string Name { get; private set; }
    }
}
