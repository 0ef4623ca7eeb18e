// Stand-in for the Java runtime types the app calls through Xamarin.Android (Java.Lang, Java.Util,
// Java.Nio, Java.Lang.Reflect): plain .NET classes with the members the app uses.
using System;
using System.Linq;
using System.Reflection;

namespace Java.Interop
{
	[AttributeUsage(AttributeTargets.Method)]
	public class ExportAttribute : Attribute
	{
		public ExportAttribute() { }
		public ExportAttribute(string name) { }
	}
}

namespace Java.IO
{
	public class File : Java.Lang.Object
	{
		public File(string path) { AbsolutePath = path; }
		public string AbsolutePath { get; }
		public string Path => AbsolutePath;
	}
}

namespace Java.Lang
{
	public class Object : IDisposable
	{
		public Object() { }
		public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { }
		public Class Class => new Class(GetType());
		/// <summary>
		/// Does nothing here, because there is no Java peer to release; in Xamarin.Android, Dispose
		/// frees the object's JNI reference.
		/// </summary>
		public virtual void Dispose() { }
		public static implicit operator Object(string s) => new String(s);
		public static implicit operator Object(int i) => new Integer(i);
	}

	public partial class String : Object
	{
		readonly string value;
		public String(string value) { this.value = value; }
		public override string ToString() => value;
	}

	public class Integer : Object
	{
		readonly int value;
		public Integer(int value) { this.value = value; }
		public override string ToString() => value.ToString();
	}

	public class Class : Object
	{
		readonly Type type;
		public Class(Type type) { this.type = type; }
		public string SimpleName => type.Name;
		public string Name => type.FullName;
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		public Reflect.Method GetMethod(string name, params Class[] parameterTypes)
		{
			// Matches the name in any case and checks only how many parameters there are, not
			// their types, and it also finds non-public and static methods. Java's getMethod needs
			// the exact name and parameter types.
			var method = type.GetMethods(All).FirstOrDefault(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase)
				&& m.GetParameters().Length == parameterTypes.Length);
			if (method == null)
				throw new NoSuchMethodException(name);
			return new Reflect.Method(method);
		}

		public Reflect.Field[] GetDeclaredFields()
		{
			return type.GetFields(All | BindingFlags.DeclaredOnly).Select(f => new Reflect.Field(f)).ToArray();
		}
	}

	public class Exception : System.Exception
	{
		public Exception() { }
		public Exception(string message) : base(message) { }
	}

	public class RuntimeException : Exception
	{
		public RuntimeException() { }
		public RuntimeException(string message) : base(message) { }
	}

	public class IllegalArgumentException : RuntimeException
	{
		public IllegalArgumentException() { }
		public IllegalArgumentException(string message) : base(message) { }
	}

	public class IllegalStateException : RuntimeException
	{
		public IllegalStateException() { }
		public IllegalStateException(string message) : base(message) { }
	}

	public class NullPointerException : RuntimeException
	{
		public NullPointerException() { }
		public NullPointerException(string message) : base(message) { }
	}

	public class NoSuchMethodException : Exception
	{
		public NoSuchMethodException(string message) : base(message) { }
	}
}

namespace Java.Lang.Reflect
{
	public class Method : Java.Lang.Object
	{
		readonly MethodInfo method;
		public Method(MethodInfo method) { this.method = method; }
		public object Invoke(object target, params object[] args) => method.Invoke(target, args);
	}

	public class Field : Java.Lang.Object
	{
		readonly FieldInfo info;
		public Field(FieldInfo info) { this.info = info; }
		public string Name => info.Name;
		/// <summary>
		/// Setting this has no effect: Set writes non-public fields through reflection either way.
		/// Java refuses to write private fields until setAccessible(true) is called.
		/// </summary>
		public bool Accessible { get; set; }
		public void Set(object target, object value) => info.SetValue(target, value);
	}
}

namespace Java.Util
{
	public class UUID : Java.Lang.Object
	{
		readonly Guid value;
		UUID(Guid value) { this.value = value; }
		public static UUID FromString(string uuid) => new UUID(Guid.Parse(uuid));
		public override bool Equals(object obj) => obj is UUID other && other.value == value;
		public override int GetHashCode() => value.GetHashCode();
		public override string ToString() => value.ToString();
	}

	public class Locale : Java.Lang.Object
	{
		public static Locale Default { get; } = new Locale();
		public string Language => System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
		public override string ToString() => Language;
	}
}

namespace Java.Nio
{
	public class ByteOrder
	{
		public static readonly ByteOrder LittleEndian = new ByteOrder();
		public static readonly ByteOrder BigEndian = new ByteOrder();
	}

	public class ByteBuffer : Java.Lang.Object
	{
		readonly byte[] data;
		int position;
		ByteOrder order = ByteOrder.BigEndian;
		ByteBuffer(byte[] data) { this.data = data; }
		public static ByteBuffer Wrap(byte[] data) => new ByteBuffer(data);
		public ByteBuffer Order(ByteOrder order) { this.order = order; return this; }
		public int Remaining() => data.Length - position;
		public int Position() => position;
		public ByteBuffer Position(int newPosition)
		{
			if (newPosition < 0 || newPosition > data.Length)
				throw new Java.Lang.IllegalArgumentException("position " + newPosition);
			position = newPosition;
			return this;
		}
		public sbyte Get()
		{
			if (position >= data.Length)
				throw new Java.Lang.RuntimeException("BufferUnderflowException");
			return (sbyte)data[position++];
		}
		public ByteBuffer Get(byte[] dst)
		{
			if (dst.Length > Remaining())
				throw new Java.Lang.RuntimeException("BufferUnderflowException");
			Array.Copy(data, position, dst, 0, dst.Length);
			position += dst.Length;
			return this;
		}
	}
}
