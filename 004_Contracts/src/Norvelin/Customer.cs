namespace Contracts.Norvelin
{
    public class Customer
    {
    }

    public class Calloutlocation
    {
    }
}
