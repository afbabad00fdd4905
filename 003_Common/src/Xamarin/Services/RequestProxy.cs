/*
 * Sends every request through the single proxy URI given to the constructor, since no host is ever
 * bypassed.
 */
using System;
using System.Net;
using RestSharp.Portable;

namespace Common.Xamarin.Services
{
  public class RequestProxy : IRequestProxy
  {
    private Uri _proxy;

    public RequestProxy(Uri proxy)
    {
      _proxy = proxy;
    }

    public ICredentials Credentials { get; set; }

    public Uri GetProxy(Uri destination)
    {
      return _proxy;
    }

    public bool IsBypassed(Uri host)
    {
      return false;
    }
  }
}
