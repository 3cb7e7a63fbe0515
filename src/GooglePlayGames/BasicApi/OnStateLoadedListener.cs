namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// A single callback both encrypts and decrypts; the flag picks the direction.
	/// </summary>
	public delegate byte[] BufferEncrypter (bool encrypt, byte[] data);

	/// <summary>
	/// Receives the results of saved-game slot operations. Each call carries the slot number so
	/// that one listener can serve several slots.
	/// </summary>
	public interface OnStateLoadedListener
	{
		/// <summary>
		/// Raises the state loaded event. Called when state is loaded for a
		/// particular slot
		/// </summary>
		/// <param name="success">True if the operation is successful</param>
		/// <param name="slot">Slot that the state is being loaded in</param>
		/// <param name="data">Data that is associated with the state</param>
		void OnStateLoaded (bool success, int slot, byte[] data);

		/// <summary>
		/// Callback which will be invoked to resolve state conflicts. Conflicts
		/// occur when both local state and server stored state are modified since
		/// the last time the state in the slot is updated.
		/// </summary>
		/// <param name="slot">Slot that the state is being loaded in</param>
		/// <param name="localData">The copy of state on the local device</param>
		/// <param name="serverData">The copy of state on the cloud</param>
		byte[] OnStateConflict (int slot, byte[] localData, byte[] serverData);

		/// <summary>
		/// Raises the state saved event. Called when the save operation
		/// request is completed
		/// </summary>
		/// <param name="success">True if the operation is successful</param>
		/// <param name="slot">Slot that the state is being loaded in</param>
		void OnStateSaved (bool success, int slot);

	}
}
