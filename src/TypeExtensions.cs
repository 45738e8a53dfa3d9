/*
 * Type helpers that give a short display name, a type's default value, and an assignability test.
 * The test checks exact equality first, then implemented interfaces, then the base class chain.
 */
using System;
using System.Linq;

namespace Lantedex.Utils
{
    public static class TypeExtensions
    {
        public static string Pretty(this Type type)
        {
            string concrete = null;
            if (type.IsArray)
            {
                // Arrays recurse on the element type, so int[][] becomes "int[][]". Types outside
                // the switch keep their full ToString form.
                concrete = Pretty(type.GetElementType()) + "[]";
            }
            else
            {
                switch (type.ToString())
                {
                    case "System.Char": concrete = "char"; break;
                    case "System.String": concrete = "string"; break;
                    case "System.Boolean": concrete = "bool"; break;
                    case "System.Int32": concrete = "int"; break;
                    case "System.Single": concrete = "float"; break;
                    case "System.Double": concrete = "double"; break;
                    default: concrete = type.ToString(); break;
                }
            }
            return concrete;
        }
        public static object Default(this Type type)
        {
            // A value type's parameterless instance is its zeroed default, such as 0 for int.
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
        public static bool IsType(this Type type, object test)
        {
            // A null test throws here from GetType.
            return IsType(type, test.GetType());
        }
        public static bool IsType(this Type type, Type test)
        {
            bool isType = test.Equals(type);

            if (!isType)
            {
                Type[] interfaces;

                // GetInterfaces includes interfaces inherited from base types, so one check covers
                // the whole hierarchy.
                if (test.IsInterface &&
                    ((interfaces = type.GetInterfaces()) != null) &&
                    interfaces.Any(iface => test.Equals(iface)))
                {
                    isType = true;
                }
                else
                {
                    var objType = typeof(object);
                    Type baseType;

                    // The walk stops before object, so testing against typeof(object) is true only
                    // when type is object itself.
                    for (
                        baseType = type.BaseType;
                        baseType != null && baseType != objType;
                        baseType = baseType.BaseType)
                    {
                        if (test.Equals(baseType))
                        {
                            isType = true;
                            break;
                        }
                    }
                }
            }

            return isType;
        }
        public static bool IsType<TType>(this Type type)
        {
            return IsType(type, typeof(TType));
        }
    }
}
