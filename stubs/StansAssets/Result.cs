// Stand-in for Stan's Assets SA.Common.Models.Result (and the SA.Common.Util namespace the game imports).
namespace SA.Common.Models
{
    public class Result
    {
        public Result(bool succeeded)
        {
            IsSucceeded = succeeded;
        }

        public bool IsSucceeded { get; private set; }
    }
}

namespace SA.Common.Util
{
    // The game only imports this namespace.
    public static class SA_UtilPlaceholder
    {
    }
}
