/*
 * Carries the identifier of an entity to delete; the model-typed form adds a WeightRequired value.
 */
namespace Common.Commands
{
	public class DeleteByIdCommand<TModel, TIdentity> : DeleteByIdCommand<TIdentity>
	{
		public decimal WeightRequired { get; set; }
	}
	public class DeleteByIdCommand<TIdentity>
	{
		public TIdentity Id { get; set; }
	}
}
