/*
 * A tag with a string Id and a Name; ProjectionToSelf copies both into a new instance and maps
 * null to null.
 */
using System;
using System.Linq.Expressions;

namespace Common.Data
{
	public class TagModel : IdentityModel<string>
	{
		public string Name { get; set; }
		public static Expression<Func<TagModel, TagModel>> ProjectionToSelf =>
			ef => ef == null ? null : new TagModel()
			{
				Id = ef.Id,
				Name = ef.Name
			};
	}
}
