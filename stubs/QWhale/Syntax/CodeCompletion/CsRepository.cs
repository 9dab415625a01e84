// Stand-in for QWhale.Syntax.CodeCompletion.CsRepository of the commercial Quantum Whale Editor.NET (QWhale).
// Without a qualifier it lists the top namespaces, the names declared in the registered syntax trees and the
// members of object; after "x." it lists the sub-namespaces and types of namespace x, the instance members of
// the declared type of x, or the static members of type x.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace QWhale.Syntax.CodeCompletion
{
    public class CsRepository : ICodeCompletionRepository
    {
        private class NetNamespace : INetNamespace
        {
            public string Name { get; set; }
            public IList<Type> Types { get; } = new List<Type>();
        }

        private static readonly Dictionary<string, Type> aliases = new Dictionary<string, Type>
        {
            { "bool", typeof(bool) }, { "byte", typeof(byte) }, { "char", typeof(char) }, { "decimal", typeof(decimal) },
            { "double", typeof(double) }, { "float", typeof(float) }, { "int", typeof(int) }, { "long", typeof(long) },
            { "object", typeof(object) }, { "sbyte", typeof(sbyte) }, { "short", typeof(short) }, { "string", typeof(string) },
            { "uint", typeof(uint) }, { "ulong", typeof(ulong) }, { "ushort", typeof(ushort) }
        };

        private static readonly HashSet<int> declarationTypes = new HashSet<int>
        {
            (int)NetNodeType.Namespace, (int)NetNodeType.Class, (int)NetNodeType.Method, (int)NetNodeType.Field,
            (int)NetNodeType.Property, (int)NetNodeType.Parameter, (int)NetNodeType.LocalVariable
        };

        private readonly List<ISyntaxTree> trees = new List<ISyntaxTree>();
        private readonly List<INetNamespace> namespaces = new List<INetNamespace>();
        private readonly List<Assembly> assemblies = new List<Assembly>();

        public CsRepository(bool caseSensitive, ISyntaxTree syntaxTree)
        {
            CaseSensitive = caseSensitive;
            RegisterSyntaxTree(syntaxTree);
            RegisterAssembly(typeof(object).Assembly);
        }

        public bool CaseSensitive { get; }

        private StringComparison Comparison
        {
            get { return CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase; }
        }

        public void RegisterSyntaxTree(ISyntaxTree syntaxTree)
        {
            if (syntaxTree != null && !trees.Contains(syntaxTree))
                trees.Add(syntaxTree);
        }

        public void UnregisterSyntaxTree(ISyntaxTree syntaxTree)
        {
            trees.Remove(syntaxTree);
        }

        public void RegisterAssembly(Assembly assembly)
        {
            if (assembly == null || assemblies.Contains(assembly))
                return;
            assemblies.Add(assembly);
            Type[] types;
            try
            {
                types = assembly.GetExportedTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                types = ex.Types;
            }
            foreach (Type type in types)
            {
                if (type == null || type.IsNested)
                    continue;
                string name = type.Namespace ?? string.Empty;
                INetNamespace ns = namespaces.Find(n => n.Name == name);
                if (ns == null)
                    namespaces.Add(ns = new NetNamespace { Name = name });
                ns.Types.Add(type);
            }
        }

        public virtual void FillMembers(IListMembers members, string qualifier)
        {
            if (string.IsNullOrEmpty(qualifier))
            {
                foreach (INetNamespace ns in namespaces)
                    if (ns.Name.Length > 0)
                        members.Add(ns.Name.Split('.')[0]);
                foreach (ISyntaxTree tree in trees)
                    AddDeclaredNames(members, tree.Root);
                FillTypeMembers(members, namespaces, typeof(object), CodeCompletionScope.Instance);
                return;
            }

            bool isNamespace = false;
            foreach (INetNamespace ns in namespaces)
            {
                if (string.Equals(ns.Name, qualifier, Comparison))
                {
                    isNamespace = true;
                    foreach (Type type in ns.Types)
                        if (type.IsPublic)
                            members.Add(TypeName(type));
                }
                else if (ns.Name.StartsWith(qualifier + ".", Comparison))
                {
                    isNamespace = true;
                    members.Add(ns.Name.Substring(qualifier.Length + 1).Split('.')[0]);
                }
            }
            if (isNamespace)
                return;

            string declaredType = FindDeclaredType(qualifier);
            Type found = declaredType != null ? ResolveType(declaredType) : null;
            if (found != null)
                FillTypeMembers(members, namespaces, found, CodeCompletionScope.Instance);
            else if ((found = ResolveType(qualifier)) != null)
                FillTypeMembers(members, namespaces, found, CodeCompletionScope.Static);
        }

        protected virtual void FillTypeMembers(IListMembers members, IList<INetNamespace> namespaces, Type type, CodeCompletionScope scope)
        {
            BindingFlags flags = BindingFlags.Public | BindingFlags.FlattenHierarchy
                | (scope == CodeCompletionScope.Static ? BindingFlags.Static : BindingFlags.Instance);
            foreach (MemberInfo member in type.GetMembers(flags))
            {
                if (member is ConstructorInfo || (member is MethodBase method && method.IsSpecialName))
                    continue;
                members.Add(member.Name);
            }
        }

        private static string TypeName(Type type)
        {
            int tick = type.Name.IndexOf('`');
            return tick < 0 ? type.Name : type.Name.Substring(0, tick);
        }

        private static void AddDeclaredNames(IListMembers members, ISyntaxNode node)
        {
            if (!string.IsNullOrEmpty(node.Name) && declarationTypes.Contains(node.NodeType))
                members.Add(node.Name);
            foreach (ISyntaxNode child in node.Nodes)
                AddDeclaredNames(members, child);
        }

        private string FindDeclaredType(string name)
        {
            foreach (ISyntaxTree tree in trees)
            {
                string type = FindDeclaredType(tree.Root, name);
                if (type != null)
                    return type;
            }
            return null;
        }

        private string FindDeclaredType(ISyntaxNode node, string name)
        {
            if (string.Equals(node.Name, name, Comparison))
            {
                ISyntaxAttribute attribute = node.FindAttribute(NetNodeType.TypeName.ToString());
                if (attribute != null)
                    return attribute.Value;
            }
            foreach (ISyntaxNode child in node.Nodes)
            {
                string type = FindDeclaredType(child, name);
                if (type != null)
                    return type;
            }
            return null;
        }

        private Type ResolveType(string name)
        {
            int cut = name.IndexOfAny(new[] { '<', '[', '?' });
            if (cut >= 0)
                name = name.Substring(0, cut);
            if (aliases.TryGetValue(name, out Type alias))
                return alias;
            foreach (INetNamespace ns in namespaces)
                foreach (Type type in ns.Types)
                    if (string.Equals(TypeName(type), name, Comparison) || string.Equals(type.FullName, name, Comparison))
                        return type;
            return null;
        }
    }
}
