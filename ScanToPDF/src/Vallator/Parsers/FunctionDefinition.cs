namespace Vallator.Parsers
{
    /// <summary>
    /// A function made known to the expression language: its name, the number of arguments it takes and, optionally,
    /// the delegate that evaluates it (without one, the plug-ins are asked through plugInEvaluateFunction).
    /// </summary>
    public class FunctionDefinition
    {
        public FunctionDefinition(string name, int minArgs, int maxArgs)
            : this(name, minArgs, maxArgs, null)
        {
        }

        public FunctionDefinition(string name, int minArgs, int maxArgs, FunctionEvaluatorDelegate evaluator)
        {
            Name = name;
            MinArgs = minArgs;
            MaxArgs = maxArgs;
            Evaluator = evaluator;
        }

        public string Name { get; private set; }

        public int MinArgs { get; private set; }

        public int MaxArgs { get; private set; }

        public FunctionEvaluatorDelegate Evaluator { get; private set; }
    }
}
