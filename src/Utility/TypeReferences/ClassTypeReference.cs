/*
 * Serializable wrapper that stores a Type as its assembly-qualified name string and rebuilds the
 * Type after Unity deserializes it. Setting Type or converting from a Type updates the name and
 * the cached Type together, while the string and Type conversions read them back.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using Object = UnityEngine.Object;

namespace LanroTra.Utility.TypeReferences
{
	/// <summary>
	/// Stores a reference to a class <see cref="System.Type"/> via the class' assembly qualified name.
	/// </summary>
	[System.Serializable]
	public sealed partial class ClassTypeReference : ISerializationCallbackReceiver
	{
		[SerializeField] private string classRef;
		private Type type;

		public static string GetClassRef(Type type)
		{
			// A null Type gives a null name.
			return type?.AssemblyQualifiedName;
		}

		void ISerializationCallbackReceiver.OnAfterDeserialize()
		{
			if (!string.IsNullOrEmpty(this.classRef))
			{
				// Type.GetType returns null if the named type cannot be found, so Type stays null
				// while classRef keeps the name.
				this.type = System.Type.GetType(this.classRef);
			}
			else
			{
				this.type = null;
			}
		}

		void ISerializationCallbackReceiver.OnBeforeSerialize()
		{
		}

		public Type Type
		{
			[DebuggerStepThrough]
			get { return this.type; }

			set
			{
				this.classRef = GetClassRef(value);
				this.type = value;
			}
		}

		#region Conversions

		public static implicit operator string(ClassTypeReference typeReference)
		{
			return typeReference.classRef;
		}

		public static implicit operator Type(ClassTypeReference typeReference)
		{
			return typeReference.Type;
		}

		public static implicit operator ClassTypeReference(Type type)
		{
			return new ClassTypeReference() { classRef = GetClassRef(type), type = type };
		}

		public override string ToString()
		{
			return this.classRef;
		}

		#endregion
	}
}
