// Stand-ins for the Chaos.Networking package's server packet argument types (not usable here).
// The handler delegates in 002_Chaos/src/Client/Networking/Definitions take them; no code reads
// one, so they carry no members.

using Chaos.Packets.Abstractions;

namespace Chaos.Networking.Entities.Server;

public sealed record AddItemToPaneArgs : IPacketSerializable;
public sealed record AddSkillToPaneArgs : IPacketSerializable;
public sealed record AddSpellToPaneArgs : IPacketSerializable;
public sealed record AnimationArgs : IPacketSerializable;
public sealed record AttributesArgs : IPacketSerializable;
public sealed record BodyAnimationArgs : IPacketSerializable;
public sealed record CooldownArgs : IPacketSerializable;
public sealed record DisplayAislingArgs : IPacketSerializable;
public sealed record DisplayBoardArgs : IPacketSerializable;
public sealed record DisplayDialogArgs : IPacketSerializable;
public sealed record DisplayEditableNotepadArgs : IPacketSerializable;
public sealed record DisplayExchangeArgs : IPacketSerializable;
public sealed record DisplayGroupInviteArgs : IPacketSerializable;
public sealed record DisplayMenuArgs : IPacketSerializable;
public sealed record DisplayPublicMessageArgs : IPacketSerializable;
public sealed record DisplayReadonlyNotepadArgs : IPacketSerializable;
public sealed record DisplayUnequipArgs : IPacketSerializable;
public sealed record DisplayVisibleEntitiesArgs : IPacketSerializable;
public sealed record DoorArgs : IPacketSerializable;
public sealed record EffectArgs : IPacketSerializable;
public sealed record EquipmentArgs : IPacketSerializable;
public sealed record ExitResponseArgs : IPacketSerializable;
public sealed record ForceClientPacketArgs : IPacketSerializable;
public sealed record HealthBarArgs : IPacketSerializable;
public sealed record LightLevelArgs : IPacketSerializable;
public sealed record LoginControlArgs : IPacketSerializable;
public sealed record LoginMessageArgs : IPacketSerializable;
public sealed record LoginNoticeArgs : IPacketSerializable;
public sealed record MapDataArgs : IPacketSerializable;
public sealed record MapInfoArgs : IPacketSerializable;
public sealed record MetaDataArgs : IPacketSerializable;
public sealed record OtherProfileArgs : IPacketSerializable;
public sealed record RemoveItemFromPaneArgs : IPacketSerializable;
public sealed record RemoveSkillFromPaneArgs : IPacketSerializable;
public sealed record RemoveSpellFromPaneArgs : IPacketSerializable;
public sealed record SelfProfileArgs : IPacketSerializable;
public sealed record ServerMessageArgs : IPacketSerializable;
public sealed record SoundArgs : IPacketSerializable;
public sealed record WorldListArgs : IPacketSerializable;
public sealed record WorldMapArgs : IPacketSerializable;
