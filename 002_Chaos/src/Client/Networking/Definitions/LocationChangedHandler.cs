/*
 * Callback signature carrying a pair of integer coordinates, X first, then Y.
 */
namespace Chaos.Client.Networking.Definitions;

public delegate void LocationChangedHandler(int x, int y);
