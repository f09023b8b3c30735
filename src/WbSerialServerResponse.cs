/// <summary>
/// Server response enumeration.
/// </summary>
	public enum WbSerialServerResponse
	{
		OK,
		TooManyRegistrations,
		InvalidSerial,
		InternalError
	}
