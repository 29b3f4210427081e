/*
 * Runs a two-peer session over Unity's legacy networking and master server. On start it asks for
 * hosts registered under the game name, then joins the first one or hosts itself if none answered
 * within about four seconds. The host list arrives asynchronously through OnMasterServerEvent,
 * which fills hostList for the coroutine to read. When hosting or joining succeeds, a networked
 * player spawns at zone 0 for the host or zone 1 for the client. A departing peer or a lost
 * connection returns this machine to the menu, while Update polls the connection test until it
 * settles.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class NetworkManager : MonoBehaviour
{
    // Variables
    [SerializeField]
    public ServerSettings advancedSettings;
    /// <summary>
    /// Filled only by OnMasterServerEvent; it stays null until the first host-list reply, which
    /// CheckForAnyServer treats like an empty list.
    /// </summary>
    HostData[] hostList;

    /// <summary>
    /// SpawnPlayer indexes this with 0 for the host and 1 for the client, so at least two entries
    /// are needed.
    /// </summary>
    [SerializeField]
    private Transform[] spawnZones;
    [SerializeField]
    private GameObject playerObject;
    [SerializeField]
    private Button buttonPrefab;
    [SerializeField]
    private Transform buttonListHolder;

    [SerializeField]
    private Text errorText;
    [SerializeField]
    private Text testMessage;

    /// <summary>
    /// Stays false until TestConnection reaches a final status, and Update polls the test every
    /// frame while it is false.
    /// </summary>
    public bool doneTesting = false;
    /// <summary>
    /// probingPublicIP and timer track the single NAT punchthrough test made after a blocked public
    /// port.
    /// </summary>
    private bool probingPublicIP = false;
    private float timer;
    /// <summary>
    /// Set by TestConnection and read there only to choose shouldEnableNatMessage.
    /// </summary>
    private bool useNat = false;
    public GameObject _waitText;
    private string testMessageText = "Test in progress.";
    private string shouldEnableNatMessage = string.Empty;

    private ConnectionTesterStatus connectionTestResult = ConnectionTesterStatus.Undetermined;

    //-----------------------------------------------
    void Awake()
    {
        // Clear any host list that may be on the master server
        MasterServer.ClearHostList();
        // Default any settings that havn't been set

        advancedSettings.username = "Player" + Random.Range(0, 99);

        // Marks the session as online play for other scripts that read this flag; online play has
        // no tutorial.
        StaticVariables.multiPlayerGame = true;
        StaticVariables.tutoShown = "true";
    }

    void OnDisable()
    {
    }

    //-----------------------------------------------
    void Update()
    {
        // TESTING
        if (!doneTesting)
            TestConnection();
    }

    //-----------------------------------------------
    void Start()
    {
        // Check if this is a server or client
        StartCoroutine("CheckForAnyServer");
    }

    /// <summary>
    /// Requests a host list at once only if none exists yet, again after one second, and decides
    /// three seconds later, giving the asynchronous reply time to reach hostList.
    /// </summary>
    IEnumerator CheckForAnyServer()
    {
        MasterServer.ClearHostList();
        if (hostList == null)
            RefreshHostList();
        yield return new WaitForSeconds(1);
        RefreshHostList();
        yield return new WaitForSeconds(3);

        // A null list (no reply in time) and an empty one both make this peer the host; otherwise
        // it joins index 0, the first listed host.
        if (hostList != null && hostList.Length == 0)
        {
            StartServer();
        }
        else if (hostList != null)
        {
            JoinServer(0);
        }
        else
        {
            StartServer();
        }
    }

    /// <summary>
    /// Each number is a string parsed with int.Parse, which throws a FormatException on text such
    /// as "abc"; failing any check starts nothing and reports nothing.
    /// </summary>
    public void StartServer()
    {
        // Make sure port number is below 65536 and above 0
        if (advancedSettings.serverPort != string.Empty && int.Parse(advancedSettings.serverPort) > 0 && int.Parse(advancedSettings.serverPort) <= 65535)
        {
            // Make sure max players is above 0
            if (advancedSettings.maxPlayers != string.Empty && int.Parse(advancedSettings.maxPlayers) > 0)
            {
                if (advancedSettings.serverName != string.Empty)
                {
                    Debug.Log("U: " + advancedSettings.username + ", SN: " + advancedSettings.serverName);
                    // If we have a password
                    if (advancedSettings.password != string.Empty && advancedSettings.passwordProtected == true)
                    {
                        // Set before InitializeServer, so connecting clients must supply this
                        // password.
                        Network.incomingPassword = advancedSettings.password;
                        // The host counts as one player, so the connection limit is maxPlayers
                        // minus one: the default "5" allows 4 clients. NAT punchthrough is
                        // requested only when this machine has no public address.
                        Network.InitializeServer(int.Parse(advancedSettings.maxPlayers) - 1, int.Parse(advancedSettings.serverPort), !Network.HavePublicAddress());
                    }
                    else if (advancedSettings.password == string.Empty || advancedSettings.passwordProtected == false)
                    {
                        // This condition is the exact negation of the one above, so one branch
                        // always runs once the name check passes.
                        Network.InitializeServer(int.Parse(advancedSettings.maxPlayers) - 1, int.Parse(advancedSettings.serverPort), !Network.HavePublicAddress());
                    }
                }
            }
        }
    }

    //---------------------------------------------
    void OnServerInitialized()
    {
        Debug.Log("Server Initialized");

        // A dedicated server spawns no player and only shows the admin menu; a playing host marks
        // itself as server in the UI and spawns at zone 0.
        if (advancedSettings.dedicated)
        {
            advancedSettings.showAdminMenu = true;
        }
        else
        {
            UIManagerMultiPlayer._instance.itisServer = true;
            SpawnPlayer(0);
        }
    }

    //-----------------------------------------------
    public void JoinServer(int serverNumber)
    {
        // hostList must already hold an entry at serverNumber; a null list or an out-of-range
        // index throws.
        Network.Connect(hostList[serverNumber]); // This function is a comprehensive call that will do pretty much all of the hardwork

    }

    //-----------------------------------------------
    void OnConnectedToServer()
    {
        Debug.Log("Server Joined");
        // Zone 1 is the client's slot; the host took zone 0 in OnServerInitialized.
        SpawnPlayer(1);
    }

    //-----------------------------------------------
    void SpawnPlayer(int number)
    {
        Transform spawnZone = spawnZones[number];

        // Network.Instantiate in group 0 creates the object here and replicates it to every
        // connected peer, so each side spawns only its own player.
        GameObject player = Network.Instantiate(playerObject, spawnZone.transform.position, Quaternion.identity, 0) as GameObject;
        player.name = "Player" + number;
        if (number == 1)
        {
            // Once a client has spawned, both players are present, so the waiting text is hidden;
            // the host hides it in OnPlayerConnected instead.
            _waitText.SetActive(false);
        }
    }

    //-----------------------------------------------
    public void RefreshHostList()
    {
        Debug.Log("Called Here");
        MasterServer.ClearHostList();
        // The request is asynchronous and filtered by gameName; the reply arrives later through
        // OnMasterServerEvent.
        MasterServer.RequestHostList(advancedSettings.gameName);
    }

    //-----------------------------------------------
    void DestroyCurrentButtons()
    {
        // Finds every server-list button in the scene by its ServerButtonHandler component and
        // destroys its whole GameObject.
        ServerButtonHandler[] buttons = GameObject.FindObjectsOfType<ServerButtonHandler>();
        foreach (ServerButtonHandler button in buttons)
        {
            Destroy(button.gameObject);
        }
    }

    //-----------------------------------------------
    void OnMasterServerEvent(MasterServerEvent msEvent)
    {
        if (msEvent == MasterServerEvent.HostListReceived)
        {
            // The polled list can be empty, which CheckForAnyServer treats as no server.
            hostList = MasterServer.PollHostList();
        }
    }

    //-----------------------------------------------
    void OnFailedToConnect(NetworkConnectionError error)
    {
    }

    //-----------------------------------------------
    void OnPlayerConnected(NetworkPlayer player)
    {
        // Runs on the server when a client connects, since the match now has both players.
        _waitText.SetActive(false);
    }

    //-----------------------------------------------
    void OnPlayerDisconnected(NetworkPlayer player)
    {
        Debug.Log("Cleaning up after player " + player);

        // Buffered RPCs and network-instantiated objects of the leaving player are removed before
        // the scene changes.
        Network.RemoveRPCs(player);
        Network.DestroyPlayerObjects(player);

        // Set before LoadLevel so that it already holds NewMenu when the Loading scene starts.
        LevelProgress.loadLevelName = "NewMenu";
        Application.LoadLevel("Loading");
    }

    //-----------------------------------------------
    void OnDisconnectedFromServer(NetworkDisconnection info)
    {
        // Runs when this peer's connection ends, returning to the menu the same way as
        // OnPlayerDisconnected.
        LevelProgress.loadLevelName = "NewMenu";
        Application.LoadLevel("Loading");
    }

    public void Disconnect()
    {
        // When we call this function it immediately drops the connection with the server
        Network.Disconnect();
    }

    /// <summary>
    /// These setters are meant for UI events and only copy values into advancedSettings;
    /// StartServer validates the strings later.
    /// </summary>
    public void Username(string sUser)
    {
        advancedSettings.username = sUser;
    }

    public void Password(string sPass)
    {
        advancedSettings.password = sPass;
    }

    public void ServerName(string sName)
    {
        advancedSettings.serverName = sName;
    }

    public void ServerPort(string sPort)
    {
        advancedSettings.serverPort = sPort;
    }

    public void Dedicated(bool sDedi)
    {
        advancedSettings.dedicated = sDedi;
    }

    public void PasswordProtected(bool sPassProt)
    {
        advancedSettings.passwordProtected = sPassProt;
    }

    public void MaxPlayers(string sMax)
    {
        advancedSettings.maxPlayers = sMax;
    }

    private void TestConnection()
    {
        // Start/Poll the connection test and
        // react to the results accordingly
        // Network.TestConnection returns Undetermined while the test is still running.
        connectionTestResult = Network.TestConnection();
        // Final statuses set doneTesting so Update stops polling; Undetermined and
        // PublicIPNoServerStarted leave it false, so the test is read again next frame.
        switch (connectionTestResult)
        {
            case ConnectionTesterStatus.Error:
                doneTesting = true;
                break;

            case ConnectionTesterStatus.Undetermined:
                doneTesting = false;
                break;

            case ConnectionTesterStatus.PublicIPIsConnectable:
                useNat = false;
                doneTesting = true;
                break;

            // This case is a bit special as we now need to check if we can
            // circumvent the blocking by using NAT punchthrough
            case ConnectionTesterStatus.PublicIPPortBlocked:
                // The first blocked reading starts a NAT test and opens a 10-second window.
                // Example: blocked at Time.time 3 sets timer to 13; readings before 13 change
                // nothing, and the first blocked reading after 13 sets useNat and ends testing.
                useNat = false;
                // If no NAT punchthrough test has been performed on this public
                // IP, force a test
                if (!probingPublicIP)
                {
                    connectionTestResult = Network.TestConnectionNAT();
                    probingPublicIP = true;
                    timer = Time.time + 10;
                }
                // NAT punchthrough test was performed but we still get blocked
                else if (Time.time > timer)
                {
                    probingPublicIP = false; 		// reset
                    useNat = true;
                    doneTesting = true;
                }
                break;

            case ConnectionTesterStatus.PublicIPNoServerStarted:
                break;

            // Each punchthrough status means the machine sits behind NAT but can be reached with
            // punchthrough, so useNat is set and testing ends.
            case ConnectionTesterStatus.LimitedNATPunchthroughPortRestricted:
                useNat = true;
                doneTesting = true;
                break;

            case ConnectionTesterStatus.LimitedNATPunchthroughSymmetric:
                useNat = true;
                doneTesting = true;
                break;

            case ConnectionTesterStatus.NATpunchthroughFullCone:
                useNat = true;
                doneTesting = true;
                break;

            case ConnectionTesterStatus.NATpunchthroughAddressRestrictedCone:
                useNat = true;
                doneTesting = true;
                break;

            default:
                break;
        }
        // The message is chosen only once a final status has been reached.
        if (doneTesting)
        {
            if (useNat)
                shouldEnableNatMessage = "When starting a server the NAT punchthrough feature should be enabled (useNat parameter)";
            else
                shouldEnableNatMessage = "NAT punchthrough not needed";
        }
    }

    /// <summary>
    /// Serializable so the fields of advancedSettings can be edited in the Inspector.
    /// </summary>
    [System.Serializable]
    public class ServerSettings
    {
        /// <summary>
        /// Sent as the master-server game type, so only hosts registered under this name are
        /// listed.
        /// </summary>
        public string gameName = "FightForFury";
        public string serverName = "Game Server";
        /// <summary>
        /// Port and player count stay strings, as typed into UI fields, and are parsed in
        /// StartServer.
        /// </summary>
        public string serverPort = "7000";
        public bool passwordProtected = false;
        public bool privateServer = false;
        /// <summary>
        /// A dedicated host spawns no player, and OnServerInitialized sets showAdminMenu for it.
        /// </summary>
        public bool dedicated = false;
        public bool showAdminMenu = false;
        public string username = string.Empty;
        public string password = string.Empty;
        public string maxPlayers = "5";
    }
}
