// Stand-in for the product's sibling module QuaviNia.XTime.Helper, written from what this module
// calls: JSON serialization, handed on to System.Text.Json.
using System.Text.Json;

namespace QuaviNia.XTime.Helper;

public static class JsonHelper
{
    public static string SerializeObject(object value)
    {
        return JsonSerializer.Serialize(value);
    }
}
