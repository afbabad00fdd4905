/*
 * Replaces Id-based equality with equality by a Guid Identifier assigned at creation. Two
 * instances of the same runtime type are equal only when their Identifiers match.
 */
using System;

namespace Common.Data
{
	[System.Serializable]
	public class UniqueIdentityModel<T> : IdentityModel<T>, IUniqueIdentityModel
	{
		public Guid Identifier { get; set; } = Guid.NewGuid();

		public override int GetHashCode()
		{
			return (GetType().FullName + ":" + Identifier.ToString()).GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if (obj != null)
			{
				if (obj is IUniqueIdentityModel identityModel)
				{
					if (GetType() == obj.GetType())
					{
						return object.Equals(identityModel.Identifier, this.Identifier);
					}
				}
			}
			return base.Equals(obj);
		}

	}
}
