// Stand-in for QWhale.Syntax.CodeCompletion.ListMembers of the commercial Quantum Whale Editor.NET (QWhale): a
// list of names without duplicates.
using System.Collections.Generic;

namespace QWhale.Syntax.CodeCompletion
{
    public class ListMembers : IListMembers
    {
        private class Member : IListMember
        {
            public string Name { get; set; }
        }

        private readonly List<IListMember> members = new List<IListMember>();
        private readonly HashSet<string> names = new HashSet<string>();

        public int Count
        {
            get { return members.Count; }
        }

        public IListMember this[int index]
        {
            get { return members[index]; }
        }

        public void Add(string name)
        {
            if (!string.IsNullOrEmpty(name) && names.Add(name))
                members.Add(new Member { Name = name });
        }

        public void RemoveAt(int index)
        {
            names.Remove(members[index].Name);
            members.RemoveAt(index);
        }
    }
}
