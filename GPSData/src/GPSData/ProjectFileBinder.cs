using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace GPSData
{
    /// <summary>
    /// Binds the types of the suite's binary project files (project, observation data, adjustment,
    /// ephemerides): the suite's own types and the plain values, arrays and generic collections
    /// they hold. Any other type, as a file from elsewhere may name, stops the reading with a
    /// SerializationException, so no outside type is created.
    /// </summary>
    public sealed class ProjectFileBinder : SerializationBinder
    {
        static readonly string[] OwnAssemblies = { "GPSData", "NetAdjust", "QUADATIA.CoordLib", "QUADATIA.CoordSetCE", "MELROTOR", "Algorithm", "BaseObsData", "IonoMultipath", "Graphic" };
        static readonly Type[] Values = { typeof(string), typeof(DateTime), typeof(TimeSpan), typeof(decimal), typeof(Guid) };
        static readonly Type[] Collections = new[] { typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>), typeof(SortedList<,>), typeof(Nullable<>),
            typeof(SortedList<,>).GetNestedType("KeyList", BindingFlags.NonPublic), typeof(SortedList<,>).GetNestedType("ValueList", BindingFlags.NonPublic) }
            .Concat(new[] { "GenericEqualityComparer`1", "ObjectEqualityComparer`1", "EnumEqualityComparer`1", "GenericComparer`1", "ObjectComparer`1" }
                .Select(name => typeof(List<>).Assembly.GetType("System.Collections.Generic." + name))).ToArray();

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !Allowed(type))
                throw new SerializationException(typeName + ", " + assemblyName);
            return type;
        }

        static bool Allowed(Type type)
        {
            if (type.IsArray)
                return Allowed(type.GetElementType());
            if (type.IsGenericType && !type.IsGenericTypeDefinition)
                return Allowed(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(Allowed);
            return type.IsPrimitive || type.IsEnum || Values.Contains(type) || Collections.Contains(type) || OwnAssemblies.Contains(type.Assembly.GetName().Name);
        }
    }
}
