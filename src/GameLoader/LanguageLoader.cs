namespace GameLoader
{
    /// <summary>
    /// One localized string (Language/English), looked up by its Id.
    /// </summary>
    public class LanguageLoader
    {
        public string Id;
        public string Text;
    }
}
