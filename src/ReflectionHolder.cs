/*
 * Calls a method by name on an object: the most derived declaration whose parameters take the
 * arguments (pages re-declare OnInit / OnShow / Dispose without virtual). A null type means the
 * target's own type; null argTypes mean the arguments' types.
 */
using System;
using System.Reflection;

public class ReflectionHolder
{
	public static object doReflection(Type type, object target, Type[] argTypes, string method, params object[] args)
	{
		if (type == null)
		{
			type = target.GetType();
		}
		if (argTypes == null)
		{
			argTypes = new Type[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				argTypes[i] = args[i] == null ? null : args[i].GetType();
			}
		}
		for (Type t = type; t != null; t = t.BaseType)
		{
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (m.Name == method && Takes(m.GetParameters(), argTypes))
				{
					return m.Invoke(target, args);
				}
			}
		}
		return null;
	}

	private static bool Takes(ParameterInfo[] ps, Type[] argTypes)
	{
		if (ps.Length != argTypes.Length)
		{
			return false;
		}
		for (int i = 0; i < ps.Length; i++)
		{
			if (argTypes[i] == null ? ps[i].ParameterType.IsValueType : !ps[i].ParameterType.IsAssignableFrom(argTypes[i]))
			{
				return false;
			}
		}
		return true;
	}
}
