// Stand-in for the configuration web service: placeholder entry point, filled in by the service's own work.
namespace ConfigService
{
    public class Program
    {
        public static int Main(string[] args)
        {
            return 0;
        }
    }
}
