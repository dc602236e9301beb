namespace GameLoader
{
    /// <summary>
    /// One chatter message: the generic ones (Language/Chatter) are picked by Id and ChatType,
    /// the level ones are shown once the level has run for Time seconds.
    /// </summary>
    public class ChatterLoader
    {
        public string Id;
        public string ChatType;
        public string Message;
        public int Time;
    }
}
