// Stand-in for the NiceIO library's string extension, which no registry serves.
namespace NiceIO
{
    public static class NPathExtensions
    {
        public static NPath ToNPath(this string path) => path;
    }
}
