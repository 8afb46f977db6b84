/// <summary>
/// Two upload targets: upload storage at zero, temporary storage at one.
/// </summary>
public enum UploadZoneType
{
    ToUploadStorage,
    ToTemporaryStorage
}
