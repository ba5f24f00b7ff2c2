/*
 * Declares the interaction message kinds and the shared protocol constants: an opcode byte, the
 * protocol and asset versions, and caps on message size, counts, identifier and reason lengths,
 * coordinates and offsets.
 */
#nullable enable
using System.Buffers.Binary;
using System.Text.Json;
namespace QuaviVex.Interactions;

public enum InteractionMessageType { Hello, HelloAck, Snapshot, Request, State, Result }

public static class InteractionProtocol {
    public const byte Opcode = 0x7c; public const int Version = 1, AssetVersion = 1;
    public const int MaxBytes = 48_000, MaxObjects = 512, MaxActionsPerObject = 8, MaxSeatsPerObject = 16, MaxFootprintTilesPerObject = 64, MaxRenderTilesPerObject = 64, MaxSnapshotChunks = 128, MaxBufferedStates = 1_024;
    public const int MaxIdLength = 96, MaxReasonLength = 256, MaxCoordinate = 65_535, MaxOffset = 256;
}
