/*
 * Parses the text with JsonDocument and recursively copies the root into plain collections.
 * Because of the copy, the result stays usable after the document is disposed. Invalid JSON throws
 * JsonException. Parse casts the root to a dictionary, so a root array, string, number or boolean
 * throws InvalidCastException, while a root null gives null.
 */
using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// Parses the serial server's JSON reply into a dictionary: objects become
/// Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, numbers long or double, and
/// true, false and null their values.
/// </summary>
public class WbJsonParser {
    private readonly string _json;

    public WbJsonParser(string json) {
        _json = json;
    }

    public Dictionary<string, object> Parse() {
        using (JsonDocument document = JsonDocument.Parse(_json)) {
            return (Dictionary<string, object>)ToValue(document.RootElement);
        }
    }

    private static object ToValue(JsonElement element) {
        switch (element.ValueKind) {
            case JsonValueKind.Object:
                Dictionary<string, object> members = new Dictionary<string, object>();
                foreach (JsonProperty property in element.EnumerateObject()) {
                    // A repeated key keeps its last value instead of throwing.
                    members[property.Name] = ToValue(property.Value);
                }
                return members;
            case JsonValueKind.Array:
                List<object> items = new List<object>();
                foreach (JsonElement item in element.EnumerateArray()) {
                    items.Add(ToValue(item));
                }
                return items;
            case JsonValueKind.String:
                return element.GetString();
            case JsonValueKind.Number:
                long whole;
                // Integers that fit in 64 bits stay exact: 42 gives 42L, while 4.5 or 1e30 fall
                // back to double.
                if (element.TryGetInt64(out whole)) {
                    return whole;
                }
                return element.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }
}
