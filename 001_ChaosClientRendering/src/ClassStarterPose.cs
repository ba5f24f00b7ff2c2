/*
 * Holds an immutable head frame number, scale and X/Y position, compared by value.
 */
namespace Chaos.Client.Rendering;

public readonly record struct ClassStarterPose(int HeadFrame, double HeadScale, int HeadX, int HeadY);
