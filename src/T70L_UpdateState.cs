using System;

/// <summary>
/// Values 0-5 are sequential, so AssetBundle (3) equals Local | Remote and Error (5) equals Local |
/// Complete.
/// </summary>
[Flags]
internal enum T70L_UpdateState
{
    Idle,
    Local,
    Remote,
    AssetBundle,
    Complete,
    Error,

    //Masks
    M = Local | Remote | Complete,
    /// <summary>
    /// E, BL and BR are two-bit fields at bits 4-5, 6-7 and 8-9; the 2 forms set both bits, e.g. E2
    /// = 48.
    /// </summary>
    E0 = 1 << 4,
    E1 = 1 << 5,
    E2 = 3 << 4,
    EM = E2,
    BL0 = 1 << 6,
    BL1 = 1 << 7,
    BL2 = 3 << 6,
    LM = BL2,
    BR0 = 1 << 8,
    BR1 = 1 << 9,
    BR2 = 3 << 8,
    RM = BR2,

    //Valid combinations
    //Local
    L0 = Local | BL0,
    L1 = Local | BL1,
    L2 = Local | BL2, //special case for bundle catalogue

    /// <summary>
    /// Uses Complete, not Local, so L1_R0 = 4 | 128 | 256 = 388.
    /// </summary>
    L1_R0 = Complete | BL1 | BR0,
    L1_R1 = Complete | BL1 | BR1,
    L1_R2 = Complete | BL1 | BR2,

    L2_E0 = Local | BL2 | E0, //special case for bundle catalogue
    L2_E1 = Local | BL2 | E1, //special case for bundle catalogue
    L2_E2 = Local | BL2 | E2, //special case for bundle catalogue

    L2_E1_R0 = Local | BL2 | E1 | BR0, //special case for bundle catalogue
    L2_E1_R1 = Local | BL2 | E1 | BR1, //special case for bundle catalogue
    L2_E1_R2 = Local | BL2 | E1 | BR2, //special case for bundle catalogue
    L2_E2_R0 = Local | BL2 | E2 | BR0, //special case for bundle catalogue
    L2_E2_R1 = Local | BL2 | E2 | BR1, //special case for bundle catalogue
    L2_E2_R2 = Local | BL2 | E2 | BR2, //special case for bundle catalogue

    //Remote
    R0 = Remote | BR0,
    R1 = Remote | BR1,
    R2 = Remote | BR2,

    //Local + Remote
    T70L_L0 = BL0 | R2,
    T70L_L1 = BL1 | R2,
    T70L_L2 = BL2 | R2, //not expecting valid local catalogue and remote bundle
    T70L_L2_E0 = BL2 | R2 | E0, //not expecting valid local catalogue and remote bundle
    T70L_L2_E1 = BL2 | R2 | E1, //not expecting valid local catalogue and remote bundle
    T70L_L2_E2 = BL2 | R2 | E2, //not expecting valid local catalogue and remote bundle

    //Loading States
    Loading = BL2,
}
