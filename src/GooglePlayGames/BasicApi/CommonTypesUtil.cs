namespace GooglePlayGames.BasicApi
{
    public class CommonTypesUtil
    {
        /**
         * Indicates whether the given status represents success.
         */
        public static bool StatusIsSuccess(ResponseStatus status)
        {
            // Only positive values count as success; zero and negatives are failures.
            return (int)status > 0;
        }
    }
}
