using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using QWhale.Syntax;
using QWhale.Syntax.CodeCompletion;
using ScanToPDF.Plugin;
using ScanToPDF.Plugin.RegexDecoder;
using ScanToPDFUI.WinForms.Controls;
using ScanToPDFUI.WinForms.Forms;
using Vallator.Parsers;
using Xunit;

namespace ScanToPDF.Tests.Expressions
{
    /// <summary>
    /// The expression language (variables, functions, assignments, conditions, syntax errors), the completion of the
    /// expression boxes and the explanation of the regex boxes.
    /// </summary>
    public class ExpressionTests
    {
        /// <summary>
        /// Makes the variables and a function known as the plug-ins do at load, answering them as they do.
        /// </summary>
        private static void DefineAsPlugIns(TestProgram program)
        {
            program.Core.VariableDefinitions["DocumentNumber"] = new VariableDefinition("DocumentNumber", VariableDataType.Integer);
            program.Core.VariableDefinitions["DocumentIncludedPageCount"] = new VariableDefinition("DocumentIncludedPageCount", VariableDataType.Integer);
            program.Core.VariableDefinitions["ImageExtension"] = new VariableDefinition("ImageExtension", VariableDataType.StringType);
            program.Core.AddFunction("SetDocumentProfile", 1, 2);
            program.Core.plugInGetVariableValue += (sender, e) =>
            {
                if (e.VariableName == "DocumentNumber")
                    e.Value = 2;
                else if (e.VariableName == "DocumentIncludedPageCount")
                    e.Value = 3;
                else if (e.VariableName == "ImageExtension")
                    e.Value = "png";
            };
            program.Core.plugInEvaluateFunction += (sender, e) =>
            {
                if (e.FunctionName == "SetDocumentProfile")
                    e.Value = "set " + e.FunctionParameters.GetStringParameter(1) + "/" + e.FunctionParameters.GetStringParameter(2);
            };
        }

        [Fact]
        public void DefaultSettingsOfThePlugInsExpandToTheirValues()
        {
            using (TestProgram program = new TestProgram())
            {
                DefineAsPlugIns(program);
                string text;

                Assert.True(program.Core.ExpandVariableExpression("Doc {DocumentNumber}: {DocumentIncludedPageCount} page(s)", out text));
                Assert.Equal("Doc 2: 3 page(s)", text);

                program.Core.LastOutputFilePath = "/scans/Invoice.pdf";
                program.Core.GlobalVars.Write("ImageIncrement", 7L);
                Assert.True(program.Core.ExpandVariableExpression(".\\{GetFileNameWithoutExtension(OutputFilePath)}-{ImageIncrement:D4}.{ImageExtension}", out text));
                Assert.Equal(".\\Invoice-0007.png", text);
                Assert.True(program.Core.ExpandVariableExpression("Profile {DocumentProfileName}", out text));
                Assert.Equal("Profile " + program.Core.DocumentProfile, text);

                program.Core.GlobalVars.Write("%increment%", 5L);
                Assert.True(program.Core.ExpandVariableExpression("Scan_%increment%_%unknown%", out text));
                Assert.Equal("Scan_5_%unknown%", text);

                ScanToPDFVariableCollection locals = new ScanToPDFVariableCollection();
                locals.Write("RawText", " 12 34 ");
                locals.Write("Count", 4);
                Assert.True(program.Core.GetExpressionParser("{RawText}", locals).TryParseExpression(out text));
                Assert.Equal(" 12 34 ", text);
                Assert.True(program.Core.GetExpressionParser("Page {Count}", locals).TryParseExpression(out text));
                Assert.Equal("Page 4", text);
            }
        }

        [Fact]
        public void FunctionsAssignmentsAndConditionsGiveTheirValues()
        {
            using (TestProgram program = new TestProgram())
            {
                DefineAsPlugIns(program);
                program.Core.AddFunction("Twice", 1, 1, (string name, ParameterList operands, out object result) =>
                {
                    result = 2 * (long)operands.GetParameter(1);
                    return true;
                });
                object value;

                Assert.True(program.Core.GetExpressionParser("Twice(20 + 1)").TryParseValue(out value));
                Assert.Equal(42L, value);
                Assert.True(program.Core.GetExpressionParser("SetDocumentProfile('Invoice', \"Other\")").TryParseValue(out value));
                Assert.Equal("set Invoice/Other", value);

                Tuple<string, object> assignment;
                Assert.True(program.Core.GetExpressionParser("DocumentProfileName='Invoice'").TryParseAssignment(out assignment));
                Assert.Equal(Tuple.Create("DocumentProfileName", (object)"Invoice"), assignment);
                Assert.False(program.Core.GetExpressionParser("SetDocumentProfile('a')").TryParseAssignment(out assignment));

                Assert.True(program.Core.GetExpressionParser("Total = 2 + 3 * 4\nLabel = 'n=' + Total; Half = Total / 4").TryParseScript());
                Assert.Equal(14L, program.Core.GlobalVars.Read("Total"));
                Assert.Equal("n=14", program.Core.GlobalVars.Read("Label"));
                Assert.Equal(3.5, program.Core.GlobalVars.Read("Half"));

                ScanToPDFVariableCollection locals = new ScanToPDFVariableCollection();
                locals.Write("OutputFileSize", 2048L);
                locals.Write("Profile", "INVOICE");
                bool condition;
                Assert.True(program.Core.GetExpressionParser("OutputFileSize > 1000 and (Profile = 'invoice' or DocumentNumber = 1)", locals).TryParseCondition(out condition));
                Assert.True(condition);
                Assert.True(program.Core.GetExpressionParser("not (DocumentNumber >= 2) || Total <> 14", locals).TryParseCondition(out condition));
                Assert.False(condition);
            }
        }

        [Fact]
        public void SyntaxAndEvaluationErrorsFailTheParse()
        {
            using (TestProgram program = new TestProgram())
            {
                DefineAsPlugIns(program);
                object value;
                bool condition;
                string text;

                Assert.False(program.Core.GetExpressionParser("1 +").TryParseValue(out value));
                Assert.False(program.Core.GetExpressionParser("SetDocumentProfile('a'").TryParseValue(out value));
                Assert.False(program.Core.GetExpressionParser("'unterminated").TryParseValue(out value));
                Assert.False(program.Core.GetExpressionParser("DocumentNumber >").TryParseCondition(out condition));
                Assert.False(program.Core.GetExpressionParser("a = 1 b = 2").TryParseScript());
                Assert.False(program.Core.GetExpressionParser("NoSuchVariable + 1").TryParseValue(out value));
                Assert.False(program.Core.GetExpressionParser("NoSuchFunction()").TryParseValue(out value));
                Assert.False(program.Core.GetExpressionParser("SetDocumentProfile()").TryParseValue(out value));
                Assert.False(program.Core.ExpandVariableExpression("Doc {NoSuchVariable}", out text));

                // a brace block that is no expression stays as written
                Assert.True(program.Core.ExpandVariableExpression("{X=1,Y=2}", out text));
                Assert.Equal("{X=1,Y=2}", text);
            }
        }

        [Fact]
        public void ExpressionBoxesOfferTheDefinedVariablesAndFunctions()
        {
            using (TestProgram program = new TestProgram())
            using (ExpressionEditBox box = new ExpressionEditBox())
            {
                DefineAsPlugIns(program);
                box.Initialise(program.Core);

                CodeCompletionArgs args = new CodeCompletionArgs { CompletionType = CodeCompletionType.User };
                ((SyntaxParser)box.Lexer).CodeCompletion(string.Empty, null, new Point(0, 0), args);
                IListMembers members = (IListMembers)args.Provider;
                List<string> names = Enumerable.Range(0, members.Count).Select(i => members[i].Name).ToList();

                Assert.Contains("DocumentNumber", names);
                Assert.Contains("ImageExtension", names);
                Assert.Contains("SetDocumentProfile", names);
            }
        }

        /// <summary>
        /// Types the text into the box as the keyboard does: a WM_CHAR message a character, each handled before the next.
        /// </summary>
        private static void Type(System.Windows.Forms.Control box, string text)
        {
            System.Reflection.MethodInfo wndProc = typeof(System.Windows.Forms.Control).GetMethod("WndProc",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            foreach (char c in text)
            {
                object[] message = { System.Windows.Forms.Message.Create(box.Handle, 0x0102, (IntPtr)c, IntPtr.Zero) };
                wndProc.Invoke(box, message);
                System.Windows.Forms.Application.DoEvents();
            }
        }

        [Fact]
        public void KeysTypedAfterTheBraceGoIntoTheExpressionBox()
        {
            using (TestProgram program = new TestProgram())
            using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
            using (ExpressionEditBox box = new ExpressionEditBox { Width = 400 })
            {
                box.Initialise(program.Core);
                form.Controls.Add(box);
                form.Show();
                form.Activate();
                box.Focus();

                Type(box, "Batch {");
                System.Windows.Forms.Application.DoEvents();
                System.Windows.Forms.Control list = form.Controls.OfType<System.Windows.Forms.ListBox>().Single();
                Assert.True(list.Visible);
                Type(box, "2*21} of %DocumentProfileName%");
                System.Windows.Forms.Application.DoEvents();

                Assert.Equal("Batch {2*21} of %DocumentProfileName%", box.Text);
                Assert.False(list.Visible);
                string title;
                Assert.True(program.Core.ExpandVariableExpression(box.Text, out title));
                Assert.Equal("Batch 42 of " + program.Core.DocumentProfile, title);
            }
        }

        [Fact]
        public void RegexExplanationExplainsEachPart()
        {
            using (TestProgram program = new TestProgram())
            using (RegexExplanation window = new RegexExplanation())
            {
                Expression expression = new Expression(program.Core.Localiser, @"^(?<id>\d{3})-[A-Z]+?$");
                expression.Parse();

                Assert.Null(expression.Error);
                Assert.Equal(new[] { "^", "(?<id>", "\\d", "{3}", ")", "-", "[A-Z]", "+?", "$" }, expression.Elements.Select(e => e.Text));
                Assert.Equal(1, expression.Elements[2].Level);
                Assert.Equal(program.Core.Localiser.ResourceString("RegularExpressionDecoder.Exactly", "3"), expression.Elements[3].Description);
                Assert.Equal(program.Core.Localiser.ResourceString("RegularExpressionDecoder.NamedGroup", "id"), expression.Elements[1].Description);
                window.SetData("ScanToPDF", expression);

                Expression invalid = new Expression(program.Core.Localiser, "(ab");
                invalid.Parse();
                Assert.NotNull(invalid.Error);
            }
        }
    }
}
