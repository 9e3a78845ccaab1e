using Microsoft.Win32;

namespace BriraFen
{
    public class SecuritySetting
    {
        public string Name { get; set; }
        public object Value { get; set; }
        public RegistryValueKind? Kind { get; set; }
    }
}
