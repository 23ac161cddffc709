/*
 * Template checkbox bound to an attribute name, with read-only and select-all flags that both
 * default to false.
 */
using Newtonsoft.Json;

namespace solroFen.Studio.Mobile.Json;

    public class TemplateCheckBox
    {
        public string? AttributeName { get; set; }
        [JsonProperty("readonly")]
        public bool IsReadOnly { get; set; } = false;
        public bool ShowSelectAll { get; set; } = false;
    }
