/*
 * Collects the validation results and exceptions from a command's outcome and keeps Success in
 * step with them. Every Add or With call recomputes Success as true only when IsInvalid and
 * HasExceptions both report false. With methods clear their list before adding and Add methods
 * append to it. All of them return the same instance, so calls can be chained. Successful and
 * UnSuccessful set the flag directly, and it holds until the next Add or With call recomputes it.
 * The generic subclass adds a typed Response payload, which ICommandResponseWithCustom exposes as
 * an object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Common.Validation;
using Newtonsoft.Json;

namespace Common.Commands
{
	[JsonObject]
	public class CommandResponse : ICommandResponse
	{
		private List<IValidationResult> Validation { get; set; } = new List<IValidationResult>();
		private List<Exception> Exceptions { get; set; } = new List<Exception>();
		/// <summary>
		/// A null sequence becomes a null array, which the Add methods skip, so the matching list
		/// stays empty.
		/// </summary>
		public CommandResponse(IEnumerable<IValidationResult> validation, IEnumerable<Exception> exceptions)
		{
			this.WithValidation(validation?.ToArray());
			this.WithExceptions(exceptions?.ToArray());
			this.Success = !this.IsInvalid() && !this.HasExceptions();
		}

		public CommandResponse(IEnumerable<IValidationResult> validation)
		{
			this.WithValidation(validation?.ToArray());
			this.Success = !this.IsInvalid() && !this.HasExceptions();
		}

		/// <summary>
		/// Passes an empty array rather than null, so the response starts with no validation
		/// results and no exceptions.
		/// </summary>
		public CommandResponse() : this(new IValidationResult[] { }) { }

		public bool Success { get; set; }

		IEnumerable<IValidationResult> ICommandResponse.Validation => this.Validation;
		IEnumerable<Exception> ICommandResponse.Exceptions => Exceptions;

		public CommandResponse Create() => new CommandResponse();
		public CommandResponse WithValidation(params IValidationResult[] validation)
		{
			this.Validation.Clear();
			return this.AddValidation(validation);
		}
		public CommandResponse AddValidation(params IValidationResult[] validation)
		{
			// The flag is recomputed even when nothing is added, so an earlier Successful or
			// UnSuccessful call is overwritten here.
			if (validation != null)
				this.Validation.AddRange(validation);
			this.Success = !this.IsInvalid() && !this.HasExceptions();

			return this;
		}
		public CommandResponse AddValidation(IEnumerable<IValidationResult> validation)
			=> this.AddValidation(validation?.ToArray());
		public CommandResponse Successful()
		{
			this.Success = true;
			return this;
		}
		public CommandResponse UnSuccessful()
		{
			this.Success = false;
			return this;
		}
		public CommandResponse WithExceptions(params Exception[] exceptions)
		{
			this.Exceptions.Clear();
			return this.AddExceptions(exceptions);
		}
		public CommandResponse AddExceptions(params Exception[] exceptions)
		{
			if (exceptions != null)
				this.Exceptions.AddRange(exceptions);
			this.Success = !this.IsInvalid() && !this.HasExceptions();

			return this;
		}
		public CommandResponse AddExceptions(IEnumerable<Exception> exceptions)
			=> this.AddExceptions(exceptions?.ToArray());
		/// <summary>
		/// Enumerating the response yields only its validation results, not its exceptions.
		/// </summary>
		public IEnumerator<IValidationResult> GetEnumerator() => Validation.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => Validation.GetEnumerator();
	}

	[JsonObject]
	public class CommandResponse<TResponse> : CommandResponse, ICommandResponse<TResponse>, ICommandResponseWithCustom
	{
		public CommandResponse(TResponse response, IEnumerable<IValidationResult> validation, IEnumerable<Exception> exceptions) : base(validation, exceptions)
		{
			this.Response = response;
		}

		public CommandResponse(TResponse response, IEnumerable<IValidationResult> validation) : base(validation)
		{
			this.Response = response;
		}

		public CommandResponse(TResponse response) : base()
		{
			this.Response = response;
		}
		public CommandResponse() : base() { }
		public CommandResponse<TResponse> Create(TResponse response) => new CommandResponse<TResponse>(response);

		/// <summary>
		/// JsonProperty lets Json.NET set Response through its private setter during
		/// deserialization.
		/// </summary>
		[JsonProperty]
		public TResponse Response { get; private set; }
		object ICommandResponseWithCustom.Response => Response;
	}
}
