// Replaces the missing framework enum Ixlelin.Framework.ZZeEditStatus.
namespace Ixlelin.Framework
{
    public enum ZZeEditStatus
    {
        Unproven,
        Verified
    }
}
