/// <summary>
/// Four jump modes; None, value zero, is the default for unset fields.
/// </summary>
public enum MovementTransferOnJump {
		None,
		InitTransfer,
		PermaTransfer,
		PermaLocked
}
