namespace CECommon
{
    /// <summary>
    /// A message of a settings validation
    /// </summary>
    public class ValidateResult
    {
        /// <summary>
        /// Weights
        /// </summary>
        public enum Weights
        {
            High,
            Low
        }

        /// <summary>
        /// ValidateResult
        /// </summary>
        /// <param name="errString"></param>
        public ValidateResult(string errString) : this(errString, Weights.High)
        {
        }

        /// <summary>
        /// ValidateResult
        /// </summary>
        /// <param name="errString"></param>
        /// <param name="weight"></param>
        public ValidateResult(string errString, Weights weight)
        {
            ErrString = errString;
            Weight = weight;
        }

        /// <summary>
        /// ErrString
        /// </summary>
        public string ErrString { get; set; }

        /// <summary>
        /// Weight
        /// </summary>
        public Weights Weight { get; }
    }
}
