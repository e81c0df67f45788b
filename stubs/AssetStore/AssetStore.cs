// Stands in for asset-store packages the scripts only name: 2D Toolkit, an effects pack, Anti-Cheat Toolkit and JsonFx.

/// <summary>2D Toolkit's sprite collection; named by src/tk2dRuntime only.</summary>
public class tk2dSpriteCollectionData
{
}

/// <summary>The effects pack's settings; BulletNew holds one.</summary>
public class EffectSettings
{
}

namespace CodeStage.AntiCheat.ObscuredTypes
{
    // A namespace needs a type to exist outside this assembly (ButtonController imports it).
    internal class Placeholder
    {
    }
}

namespace JsonFx.Json
{
    internal class Placeholder
    {
    }
}
