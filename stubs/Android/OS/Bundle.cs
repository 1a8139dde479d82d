// Stand-in for Android.OS and Android.Runtime (the Android platform): bundles of saved state and
// extras, and the binding attribute on generated enums.
namespace Android.OS
{
    public class Bundle
    {
        private readonly Dictionary<string, string?> _values = [];

        public ICollection<string> KeySet() => _values.Keys;

        public string? GetString(string key) => _values.GetValueOrDefault(key);

        public void PutString(string key, string? value) => _values[key] = value;
    }

    public class PersistableBundle : Bundle
    {
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}
