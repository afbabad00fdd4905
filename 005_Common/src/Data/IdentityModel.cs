/*
 * Gives a model equality by Id. Two objects of the same runtime type are equal when both Ids are
 * non-default and equal; otherwise equality falls back to reference equality. The hash code uses
 * the type name and Id only when Id is set.
 */
using System;
using Common.Linq;

namespace Common.Data
{
	[System.Serializable]
	public class IdentityModel<TIdentity> : IIdentityModel<TIdentity>
	{

		public virtual TIdentity Id { get; set; }

		public override int GetHashCode()
		{
			if (object.Equals(Id, default(TIdentity)))
				return base.GetHashCode();

			return string.Format("{0}:{1}", GetType().FullName, Id).GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if (obj != null)
			{
				if (obj is IIdentityModel identityModel)
				{
					if (GetType() == obj.GetType())
					{
						if (!object.Equals(identityModel.Id, default(TIdentity)))
							if (!object.Equals(Id, default(TIdentity)))
								return object.Equals(identityModel.Id, Id);
					}
				}
			}
			return base.Equals(obj);
		}

		object IIdentityModel.Id
		{
			get => this.Id;
			set => this.Id = (TIdentity)value;
		}
	}

	
}
