/// <summary>
/// Lists seven AI states; Guard, the first, is the default value.
/// </summary>
public enum AIState { Guard, Patrol, Chase, Attach, Kicked, Dying, Shoot };
