/*
 * Callback signature that receives one unsigned user id and returns nothing.
 */
namespace Chaos.Client.Networking.Definitions;

public delegate void UserIdHandler(uint userId);
