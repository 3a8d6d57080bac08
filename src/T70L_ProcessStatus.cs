/// <summary>
/// Nine process states numbered zero to eight; Idle is the default value.
/// </summary>
public enum T70L_ProcessStatus
{
    Idle,
    Validate,
    Start,
    Download,
    Dependency,
    Wait4Retry,
    Error,
    Cancel,
    Complete,
}
