/*
 * Sets up a StreamJsonRpc connection over one duplex stream, framing each message with a length
 * header and serializing it with MessagePack. ReflectiveResolver scans assemblies for classes that
 * implement IMessagePackFormatter<T> and maps each T to its formatter class. It caches each
 * assembly's scan in a static dictionary guarded by a lock. Create places these resolvers after a
 * native DateTime resolver and before the contractless fallback. The endpoint then registers local
 * targets and remote proxies, either rejecting duplicate method names or prefixing each name with
 * the full type name.
 */
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;
using StreamJsonRpc;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace DalleFen
{
    public class ReflectiveResolver : IFormatterResolver
    {
        /// <summary>
        /// Static, so each assembly's types are reflected at most once per process and shared by
        /// every resolver instance.
        /// </summary>
        static Dictionary<Assembly, Dictionary<Type, Type>> FormatterDictsByAssembly = new Dictionary<Assembly, Dictionary<Type, Type>>();

        private readonly Dictionary<Type, Type> FormatterDict;
        private static Type? GetValueTypeFromFormatter(Type formatterType)
        {
            // Only the first matching closed interface counts, so a class implementing
            // IMessagePackFormatter for several types is registered for just one of them.
            var imf = formatterType.GetInterfaces().FirstOrDefault(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IMessagePackFormatter<>));
            if (imf == null) return null;
            return imf.GetGenericArguments().FirstOrDefault();
        }
        private static Dictionary<Type, Type> GetFormatterDictForAssembly(Assembly assembly)
        {
            lock (FormatterDictsByAssembly)
            {
                if (!FormatterDictsByAssembly.TryGetValue(assembly, out Dictionary<Type, Type> fdict))
                {
                    // ToDictionary throws if one assembly has two formatters for the same value
                    // type; nothing is cached then, so every later call rescans and throws again.
                    fdict = assembly.GetTypes()
                             .Select(t => (t, GetValueTypeFromFormatter(t)))
                             .Where(t => t.Item2 != null)
                             .ToDictionary(t => t.Item2!, t => t.t);
                    FormatterDictsByAssembly.Add(assembly, fdict);
                }
                return fdict;
            }
        }

        public ReflectiveResolver(Assembly assembly)
        {
            FormatterDict = GetFormatterDictForAssembly(assembly);
        }

        public ReflectiveResolver(params Assembly[] assemblies)
        {
            // Assemblies are merged after their own caching, and a value type with formatters in
            // two assemblies makes this throw.
            FormatterDict = assemblies.SelectMany(GetFormatterDictForAssembly)
                                .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
        }

        public IMessagePackFormatter<T>? GetFormatter<T>()
        {
            if (!FormatterDict.TryGetValue(typeof(T), out Type? ft)) return null;
            // Builds a new formatter on every call through its parameterless constructor;
            // returning null lets the composite resolver try the next resolver.
            return (IMessagePackFormatter<T>?)Activator.CreateInstance(ft);
        }
    }
    public class RPCEndpoint : IDisposable
    {
        /// <summary>
        /// Filled only when FullyQualifyNames is false, so that two target types cannot expose the
        /// same method name.
        /// </summary>
        private readonly Dictionary<string, MethodInfo> LocalMethods = new Dictionary<string, MethodInfo>();
        private readonly Dictionary<string, MethodInfo> RemoteMethods = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// Read on each Attach or AddLocalRpcTarget call, so both peers must register the same
        /// types with the same setting for names to match.
        /// </summary>
        public bool FullyQualifyNames;
        /// <summary>
        /// Assigned only by Create, so an endpoint built any other way has no connection.
        /// </summary>
        private StreamJsonRpc.JsonRpc Rpc;
        public T Attach<T>() where T : class
        {
            if (!FullyQualifyNames) CheckUniqueMethods(RemoteMethods, typeof(T));
            JsonRpcProxyOptions? options = !FullyQualifyNames ? null : new JsonRpcProxyOptions()
            {
                MethodNameTransform = GetFullyQualifiedName<T>,
                EventNameTransform = GetFullyQualifiedName<T>
            };
            return Rpc.Attach<T>(options);
        }
        /// <summary>
        /// For type A.IFoo and method Bar this yields "A.IFoo-Bar".
        /// </summary>
        private static string GetFullyQualifiedName<T>(string name) => typeof(T).FullName + "-" + name;


        public void AddLocalRpcTarget<T>(T target)
        {
            if (!FullyQualifyNames) CheckUniqueMethods(LocalMethods, typeof(T));
            JsonRpcTargetOptions? options = !FullyQualifyNames ? null : new JsonRpcTargetOptions()
            {
                MethodNameTransform = GetFullyQualifiedName<T>,
                EventNameTransform = GetFullyQualifiedName<T>
            };
            Rpc.AddLocalRpcTarget(target, options);
        }

        private static void CheckUniqueMethods(Dictionary<string, MethodInfo> methodDict, Type type)
        {
            // Overloads share one entry because names are the key; methods inherited from object
            // like ToString are skipped, so class types clash only on their other methods.
            foreach (var group in type.GetMethods().Where(m => m.DeclaringType != typeof(object)).GroupBy(m => m.Name))
            {
                var name = group.Key;
                // Names already added from this type before the clash stay recorded.
                if (methodDict.TryGetValue(name, out var d)) throw new Exception($"cannot add method {name} for {type.FullName} as it already exists for {d.DeclaringType!.FullName}");
                methodDict.Add(name, group.First());
            }
        }

        /// <summary>
        /// In StreamJsonRpc, local targets are added before listening starts.
        /// </summary>
        public void StartListening() => Rpc.StartListening();
        public Task Completion => Rpc.Completion;
        public static RPCEndpoint Create(Stream stream, Assembly assemblyToReflect) => Create(stream, new ReflectiveResolver(assemblyToReflect));
        public static RPCEndpoint Create(Stream stream, params Assembly[] assembliesToReflect) => Create(stream, new ReflectiveResolver(assembliesToReflect));
        public static RPCEndpoint Create(Stream stream, params IFormatterResolver[] resolvers)
        {
            // Resolvers are asked in order, so DateTime values get the native resolver's format,
            // and types no earlier resolver handles go to the contractless resolver; a null array
            // counts as empty.
            resolvers = new IFormatterResolver[] { NativeDateTimeResolver.Instance }
                .Concat(resolvers ?? Array.Empty<IFormatterResolver>())
                .Append(ContractlessStandardResolver.Instance)
                .ToArray();

            var resolver = CompositeResolver.Create(
                resolvers:resolvers);
            var o = MessagePackSerializerOptions.Standard.WithResolver(resolver);
            var formatter = new StreamJsonRpc.MessagePackFormatter();
            formatter.SetMessagePackSerializerOptions(o);
            // The same stream is passed as reader and writer.
            var jrpc = new StreamJsonRpc.JsonRpc(new LengthHeaderMessageHandler(stream, stream, formatter));
            return new RPCEndpoint() { Rpc = jrpc };
        }
        public void Dispose() => Rpc.Dispose();
    }
}
