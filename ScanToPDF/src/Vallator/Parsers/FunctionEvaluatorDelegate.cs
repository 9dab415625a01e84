namespace Vallator.Parsers
{
    /// <summary>
    /// Evaluates a function of the expression language; false when it can't give a value.
    /// </summary>
    public delegate bool FunctionEvaluatorDelegate(string functionName, ParameterList operandList, out object result);
}
