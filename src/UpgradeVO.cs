/*
 * A serializable pair holding an upgrade's value and its price.
 */
using System;

[Serializable]
public class UpgradeVO
{
  public long value;
  public long price;
}
