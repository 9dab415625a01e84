/*
 * Code-completion repository identical to CsRepository except that FillTypeMembers is overridden
 * to do nothing, so no type members are added to completion member lists.
 */
using System;
using System.Collections.Generic;
using QWhale.Syntax;
using QWhale.Syntax.CodeCompletion;

namespace ScanToPDFUI.WinForms.Controls
{
    public class CsRepositoryEx : CsRepository
    {
        public CsRepositoryEx(Boolean caseSensitive, ISyntaxTree syntaxTree) : base(caseSensitive, syntaxTree)
        {
        }

        protected override void FillTypeMembers(IListMembers members, IList<INetNamespace> namespaces, Type type, CodeCompletionScope scope)
        {
        }
    }
}
