/// <summary>
/// Serializable enum of four options, valued 0 to 3 in declaration order.
/// </summary>
[System.Serializable]
public enum MovementTransferOnJump {
	None,
	InitTransfer,
	PermaTransfer,
	PermaLocked
}
