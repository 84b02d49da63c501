namespace IxlaTra
{
	/// <summary>
	/// Progression d'une copie (forme de LPPROGRESS_ROUTINE de CopyFileEx), aussi pour le ftp et le zip.
	/// </summary>
	public delegate long CopyProgressDelegate(long fileSize, long bytesTsf, long streamSize, long streamBytesTsf, uint streamNumber, uint callReason, uint sourceFile, uint destFile, uint data);

	public delegate void LogDelegate(object sender, string message);
}
