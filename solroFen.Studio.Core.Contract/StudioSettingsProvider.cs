using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Text.Json;

namespace solroFen.Studio.Core.Contract
{
	/// <summary>
	/// Keeps the user settings of the designer settings classes as JSON, one file per settings
	/// class in Documents/solroFen Studio/settings. A setting that was never saved has its default
	/// value.
	/// </summary>
	public class StudioSettingsProvider : SettingsProvider
	{
		private static readonly JsonSerializerOptions _serializerOptions = new() { WriteIndented = true };

		public override string ApplicationName { get; set; } = "solroFen Studio";

		/// <summary>
		/// The settings classes initialize their provider without a name.
		/// </summary>
		public override void Initialize(string name, NameValueCollection config)
		{
			base.Initialize(string.IsNullOrEmpty(name) ? nameof(StudioSettingsProvider) : name, config);
		}

		public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
		{
			Dictionary<string, JsonElement> stored = Load(context);
			var values = new SettingsPropertyValueCollection();
			foreach (SettingsProperty property in collection)
			{
				var value = new SettingsPropertyValue(property);
				if (stored.TryGetValue(property.Name, out JsonElement json))
				{
					value.PropertyValue = json.Deserialize(property.PropertyType, _serializerOptions);
					value.IsDirty = false;
				}
				values.Add(value);
			}
			return values;
		}

		/// <summary>
		/// Rewrites the file of the settings class with the given values and the ones stored
		/// before.
		/// </summary>
		public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
		{
			Dictionary<string, JsonElement> stored = Load(context);
			foreach (SettingsPropertyValue value in collection)
			{
				stored[value.Name] = JsonSerializer.SerializeToElement(value.PropertyValue, value.Property.PropertyType, _serializerOptions);
			}

			string filePath = GetFilePath(context);
			Directory.CreateDirectory(Path.GetDirectoryName(filePath)!);
			File.WriteAllText(filePath, JsonSerializer.Serialize(stored, _serializerOptions));
		}

		private static Dictionary<string, JsonElement> Load(SettingsContext context)
		{
			string filePath = GetFilePath(context);
			if (!File.Exists(filePath))
			{
				return [];
			}
			return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(filePath), _serializerOptions) ?? [];
		}

		private static string GetFilePath(SettingsContext context)
		{
			var group = context["GroupName"] as string ?? "Settings";
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "solroFen Studio", "settings", group + ".json");
		}
	}
}
