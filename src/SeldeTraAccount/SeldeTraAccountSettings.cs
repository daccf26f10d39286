namespace SeldeTraAccount
{
    /// <summary>
    /// Error codes and file names shared by the account manager, listener and send checker.
    /// Codes raised on the C# side are negative in the -9000 range, apart from the native ones.
    /// </summary>
    public static class SeldeTraAccountSettings
    {
        public const int c_errorCodeSuccess = 0;
        public const int c_errorCodeJsonParseError = -9001;
        public const int c_errorCodeNotDefinedMessageType = -9002;
        public const int c_errorCodeCannotSendMessageBecauseTimeLimit = -9003;

        public const string c_sErrorMessageJsonParseError = "JsonParse Error";

        /// <summary>
        /// Send history of the message cooldowns, kept in the documents folder.
        /// </summary>
        public const string c_sMessageHistoryDataFileName = "SeldeTraAccountMessageHistory.dat";
    }
}
