using UnityEngine;

/// <summary>
/// The player's money and upgrade levels, read from the save file in Awake and written at quit.
/// </summary>
public class Player : MonoBehaviour
{
  private const string FILE_NAME = "player.data";
  private static Player _api;
  private PlayerVO data;

  public static Player Api
  {
    get
    {
      if (_api)
        return _api;
      GameObject go = new GameObject("~Player");
      _api = go.AddComponent<Player>();
      Object.DontDestroyOnLoad(go);
      return _api;
    }
  }

  public long Money
  {
    get => this.data.money;
    set => this.data.money = value;
  }

  public int NetIndex
  {
    get => this.data.netIndex;
    set => this.data.netIndex = value;
  }

  public int DepthIndex
  {
    get => this.data.depthIndex;
    set => this.data.depthIndex = value;
  }

  public int OfflineIndex
  {
    get => this.data.offlineIndex;
    set => this.data.offlineIndex = value;
  }

  private void Awake()
  {
    // No save file yet means a new player.
    this.data = SFUtils.ReadFromFile<PlayerVO>(FILE_NAME) ?? new PlayerVO();
  }

  private void OnApplicationQuit()
  {
    SFUtils.WriteToFile(this.data, FILE_NAME);
    // Offline minutes count from the moment the game quits.
    SharedData.offline.SaveTS();
  }
}
