/*
 * Callback signature that passes a single error message string and returns nothing.
 */
namespace Chaos.Client.Networking.Definitions;

public delegate void ConnectionErrorHandler(string message);
