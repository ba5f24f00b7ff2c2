/*
 * Callback signature with no parameters and no return value, named for finished map loads.
 */
namespace Chaos.Client.Networking.Definitions;

public delegate void MapLoadCompleteHandler();
