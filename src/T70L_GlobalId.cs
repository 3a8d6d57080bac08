/// <summary>
/// Four internal id states, None through Valid, numbered zero to three.
/// </summary>
internal enum T70L_GlobalId
{
    None,
    NotFound,
    Invalid,
    Valid
}
