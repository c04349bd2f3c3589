/// <summary>
/// Names the audio channels Default, Music and Ambience as one enum.
/// </summary>
public enum AudioChannelType
{
    Default,
    Music,
    Ambience
}
