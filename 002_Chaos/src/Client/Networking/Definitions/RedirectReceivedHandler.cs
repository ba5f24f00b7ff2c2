/*
 * Callback signature that receives one RedirectInfo value and returns nothing.
 */
namespace Chaos.Client.Networking.Definitions;

public delegate void RedirectReceivedHandler(RedirectInfo info);
