namespace Analytics.IBP.PlayerDag
{
    public class Node
    {
        public string Annotation { get; set; }

        public string[] TargetDirectories { get; set; }

        /// <summary>
        /// The annotation's text before its first space, e.g. "C_Foo bar" gives "C_Foo".
        /// </summary>
        public string AnnotationName()
        {
            return Annotation.Split(' ')[0];
        }
    }
}
