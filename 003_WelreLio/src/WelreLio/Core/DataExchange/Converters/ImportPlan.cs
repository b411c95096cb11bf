/*
 * Describes the result of preparing an import: a failed plan carrying only an error message, or a
 * valid plan with an id, a name and its thought targets. Instances come only from the static
 * factories, since the constructor is private.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core.Model;

namespace WelreLio.Core.DataExchange.Converters
{
	public sealed class ImportPlan
	{
		public Guid Id
		{
			get;
		}

		public string Name
		{
			get;
		}

		public string ErrorMessage
		{
			get;
		}

		public bool IsValid
		{
			get;
		}

		public List<ThoughtTarget> Targets
		{
			get;
		}

		private ImportPlan(Guid id, string name, string errorMessage, bool isValid, List<ThoughtTarget> targets)
		{
			this.Id = id;
			this.Name = name;
			this.ErrorMessage = errorMessage;
			this.IsValid = isValid;
			this.Targets = targets;
		}

		public static ImportPlan Failed(string errorMessage)
		{
			// A failed plan has an empty id and name and an empty, non-null target list.
			return new ImportPlan(Guid.Empty, "", errorMessage, isValid: false, new List<ThoughtTarget>());
		}

		public static ImportPlan ForNewRoot(Guid id, string name, Guid parentId)
		{
			// The single target reuses the plan id, so the imported root is a new child of
			// parentId.
			return new ImportPlan(id, name, "", isValid: true, new List<ThoughtTarget>
			{
				new ThoughtTarget(id, parentId, TargetKind.NewChild)
			});
		}

		public static ImportPlan ForTargets(Guid id, string name, List<ThoughtTarget> targets)
		{
			return new ImportPlan(id, name, "", isValid: true, targets);
		}
	}
}
