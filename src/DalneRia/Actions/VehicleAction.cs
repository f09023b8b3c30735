/*
 * Base class for every vehicle action. Invoke checks IsDoable, runs the subclass's InvokeInternal,
 * and only when that returns true logs the localized entry and the cost to the mission manager.
 * All text comes from one static, shared localization sheet.
 */
using System.Text;
using DalneRia.Core;

namespace DalneRia.Actions
{
	public abstract class VehicleAction
	{
		public static LocalizationSheets.Sheet localizationSheet = LocalizationSheets.Sheet.Parts;

		public abstract string Name { get; }
		public bool IsBlocked { get; set; }

		public virtual bool IsDoable
		{
			get { return !IsBlocked; }
		}

		private int? _cost;

		public virtual int Cost
		{
			// A cost set explicitly takes priority. Otherwise the cost is looked up in ActionCosts
			// by Name. Subclasses that override Cost bypass both.
			get { return _cost ?? ActionCosts.Get(Name); }
			set { _cost = value; }
		}

		public virtual string LogEntry
		{
			get { return Localize("LOG_" + Name); }
		}

		public void Invoke()
		{
			if (!IsDoable)
			{
				return;
			}
			if (InvokeInternal())
			{
				LogAction();
			}
		}

		protected abstract bool InvokeInternal();

		protected virtual void LogAction()
		{
			MissionActionManager.Instance.LogAction(LogEntry, Cost);
		}

		protected string Localize(string localized, params string[] nonLocalized)
		{
			var builder = new StringBuilder(Localize(localized));
			// French puts a space before each extra text; other languages put it after. For
			// example, localized "X" with ["a"] gives "X a" in French and "Xa " otherwise.
			foreach (var text in nonLocalized)
			{
				if (Language.CurrentLanguage() == LanguageCode.FR)
				{
					builder.Append(" ");
				}
				builder.Append(text);
				if (Language.CurrentLanguage() != LanguageCode.FR)
				{
					builder.Append(" ");
				}
			}
			return builder.ToString();
		}

		protected string Localize(string key)
		{
			return Language.Get(key, LocalizationSheets.Get(localizationSheet));
		}
	}
}
