/*
 * An in-game developer console drawn with Unity's immediate-mode GUI. Awake stores the newest
 * instance in a static reference that survives scene loads. Init runs once, from Start or from the
 * first AddCommandHandler call. It reloads the command history from PlayerPrefs and registers the
 * built-in commands. Other scripts register handlers by command name. When a line is submitted, it
 * is echoed into the history window, saved, and then OnCommand calls every handler for its first
 * word, passing the rest of the line. Update only lets the "Console" button toggle the panel once
 * the server connector and social singletons exist, and on a live server only for a logged-in
 * author.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Handlers receive only the text after the command word, already trimmed of surrounding spaces.
/// </summary>
public delegate void OnConsoleCommand(string in_sConsoleText);

public class ConsoleScript : MonoBehaviour 
{
	/// <summary>
	/// False means the next OnGUI gives keyboard focus to the input field. It is reset each time
	/// the console is shown.
	/// </summary>
	private bool				m_bSetFocus;
	
	// submitted command-lines
	private readonly List<string> 						m_lstCommandHistory = new List<string>();
	// current history index for Commands we are dialing through
	private int 					m_iCommandHistoryIndex = -1;
	/// <summary>
	/// Set once the view has jumped to the last line for the current history text. Clearing it
	/// makes the next OnGUI scroll to the bottom again.
	/// </summary>
	private bool				m_bForceScrollWas;
	/// <summary>
	/// Null until Init runs, so Init also uses it as a run-once flag. Lookup by key is
	/// case-sensitive, unlike the prefix matching in CollectAppropriateCommand.
	/// </summary>
	private Dictionary<string, List<OnConsoleCommand>>	m_dicCommandHandlers;
	
	private static    ConsoleScript m_Instance = null;           // singleton

    private string m_sConsoleText = string.Empty;                 
	private Vector2 m_v2ScrollViewVector = Vector2.zero;
	private string m_HistoryText = string.Empty;
	/// <summary>
	/// While true, OnGUI draws nothing and ignores keys.
	/// </summary>
	private bool m_bHide = true;
	
	public static ConsoleScript	GetInstance() { return m_Instance; }
    public static ConsoleScript Instance
    {
        get { return m_Instance; }
    }
  
	void	Awake()
	{
		m_Instance = this;
  		DontDestroyOnLoad( gameObject );
	}
 
	void Start () {
		Init();
		
	}
    private void Init()
    {
        if (m_dicCommandHandlers != null)
        {
            return;
        }

        // Reads "ConsoleCommand0", "ConsoleCommand1" and so on, stopping at the first missing key.
        for (int i = 0; PlayerPrefs.HasKey("ConsoleCommand" + i); ++i)
        {
            m_lstCommandHistory.Add(PlayerPrefs.GetString("ConsoleCommand" + i));
        }

        // Points at the newest entry so the first recall shows the latest command. It is -1 when
        // the history is empty.
        m_iCommandHistoryIndex = m_lstCommandHistory.Count - 1;
        
        m_dicCommandHandlers = new Dictionary<string, List<OnConsoleCommand>>(10);

        AddCommandHandler( "?", OnHelpCommand );
        AddCommandHandler("Help", OnHelpCommand);
	    AddCommandHandler("TimeScale", OnTimeScale);
       
    }
	
	void Update () 
	{
        if (ServerConnectorScript.GetInstance() == null || SocialBaseScript.GetInstance() == null)
        {
            return;
        }

        if (ServerConnectorScript.GetInstance().m_ServerType == EServerType.live && !SocialBaseScript.GetInstance().IsAuthorLogged())
        {
            return;
        }

        if (Input.GetButtonUp("Console"))
        {
            m_bHide = !m_bHide;
            m_sConsoleText = string.Empty;
            if (!m_bHide)
            {
                m_bSetFocus = false;
            }
        }
	}
            
    /// <summary>
    /// The entry is stored under the key of its own index, matching what Init reads back, so the
    /// history persists between runs.
    /// </summary>
    private void AddCommandToHistory( string in_sCommand )
    {
        m_lstCommandHistory.Add(in_sCommand);
        m_iCommandHistoryIndex = m_lstCommandHistory.Count - 1;
        PlayerPrefs.SetString("ConsoleCommand" + m_iCommandHistoryIndex, m_lstCommandHistory[m_iCommandHistoryIndex]);
    }
	
	public	void AddCommandHandler( string in_sCommand, OnConsoleCommand in_Handler )
	{
        // Makes sure the dictionary exists even when another script registers a handler before
        // this one's Start.
        Init();
		List<OnConsoleCommand> list;
		// One command name can hold several handlers. Adding the same delegate twice makes it run
		// twice.
		if (m_dicCommandHandlers.TryGetValue( in_sCommand, out list ))
		{
			list.Add( in_Handler );
		}
		else
		{
			list = new List<OnConsoleCommand>();
            list.Add(in_Handler);
            m_dicCommandHandlers.Add(in_sCommand, list);
		}
	}
	
	public	void	DeleteCommandHandler( string in_sCommand, OnConsoleCommand in_Handler )
	{
		List<OnConsoleCommand> list;
		if (m_dicCommandHandlers.TryGetValue( in_sCommand, out list ))
		{
			list.Remove( in_Handler );
		}
	}
    public void AddTextToHistoryWindow(string in_sText)
    {
		m_HistoryText += in_sText + "\n";
		m_bForceScrollWas = false;
	}
	
	/// <summary>
	/// Returns null for empty input, otherwise every registered name starting with the text,
	/// ignoring case. For example, "t" gives "TimeScale". The order follows dictionary enumeration.
	/// </summary>
	List<string>	CollectAppropriateCommand( string in_sText )
	{
		if (string.IsNullOrEmpty( in_sText ))
			return null;
		List<string>	matches	= new List<string>();
		
		IEnumerator	enumerator = m_dicCommandHandlers.Keys.GetEnumerator();
		while (enumerator.MoveNext())
		{
			string	sCommand	= enumerator.Current as string;
			if (sCommand != null && sCommand.StartsWith(in_sText, System.StringComparison.OrdinalIgnoreCase))
			{
				matches.Add( sCommand );
			}
		}
		return	matches;
	}
	
    private void OnCommand( string in_sCommand )
    {
 		if (in_sCommand.Length == 0)
			return;
		
        char[] separatorArr = new char[] { ' ' };

        // RemoveEmptyEntries skips runs of spaces, so input made only of spaces yields no words.
        string[] splitCommands = in_sCommand.Split(separatorArr, System.StringSplitOptions.RemoveEmptyEntries);

        if (splitCommands.Length == 0)
        {
            return;
        }

        string command = splitCommands[0].Trim(separatorArr);
        // Parameters are everything after the first word, so "TimeScale 0.5" passes "0.5".
        string parameters = in_sCommand.TrimStart(separatorArr).Substring(command.Length);
        // Example: "  TimeScale   2 " becomes "TimeScale   2 " after TrimStart, "   2 " after
        // Substring(9), and "2" here.
        parameters = parameters.Trim(separatorArr);

		List<OnConsoleCommand> list;
		// Unknown commands are silently ignored, though they are still recorded in history.
		if (m_dicCommandHandlers.TryGetValue( command, out list ))
		{
			foreach (OnConsoleCommand del in list)
		  		del( parameters );
		}
    }

    private void OnGUI()
    {
        if (m_bHide)
            return;
            
        // Empty input is not submitted. The line is echoed and saved before its handlers run.
        if (Event.current.Equals(Event.KeyboardEvent("return")) && m_sConsoleText.Length > 0)
        {
            m_HistoryText += ">> " + m_sConsoleText + "\n";
			AddCommandToHistory( m_sConsoleText );
            OnCommand( m_sConsoleText );
            m_sConsoleText = string.Empty;
			m_bForceScrollWas = false;
        }
        else if (Event.current.Equals(Event.KeyboardEvent("`")) || Event.current.Equals(Event.KeyboardEvent("f11")))
        {
            m_bHide = true;
            m_sConsoleText = string.Empty;
        }
        else if (Event.current.Equals(Event.KeyboardEvent("^up")) && m_lstCommandHistory.Count > 0 )
        {
            // Shows the entry at the index, then steps to older ones, wrapping from the oldest
            // back to the newest. With [a,b,c] and index 2, presses show c, b, a, then c again.
            m_sConsoleText = m_lstCommandHistory[m_iCommandHistoryIndex];
            --m_iCommandHistoryIndex;
            if (m_iCommandHistoryIndex < 0)
            {
                m_iCommandHistoryIndex = m_lstCommandHistory.Count - 1;
            }
        }
        else if (Event.current.Equals(Event.KeyboardEvent("^down")) && m_lstCommandHistory.Count > 0)
        {
            // Same as above but stepping toward newer entries and wrapping to index 0.
            m_sConsoleText = m_lstCommandHistory[m_iCommandHistoryIndex];
            ++m_iCommandHistoryIndex;
            if (m_iCommandHistoryIndex >= m_lstCommandHistory.Count)
            {
                m_iCommandHistoryIndex = 0;
            }
        }
		else if (Event.current.Equals(Event.KeyboardEvent("^right")))
		{
			// Replaces the input with the first prefix match, if there is one.
			List<string>	completions	= CollectAppropriateCommand( m_sConsoleText );
			if (completions != null && completions.Count > 0)
			{
				m_sConsoleText = completions[0];
			}
		}

        const float kLeft = 15.0f;
        const float kTop = 70.0f;
        const float kWidth = 400.0f;
        const float kHeight = 17.0f;
        // 400 - 17 = 383 pixels of text width.
        const float kTextAreaWidth = kWidth - kHeight;
        const float kTextAreaHeight = 20.0f;
		const float kScrollableHeight = 400.0f;

		GUIContent content = new GUIContent( m_HistoryText );
		float calculatedHeight = GUI.skin.textArea.CalcHeight( content, kTextAreaWidth );
		// The content is at least as tall as the 400-pixel view.
		float totalHeight = Mathf.Max( calculatedHeight, kScrollableHeight );

		// Jumps to the bottom only once per change, so the user can still scroll back afterwards.
		if (calculatedHeight > kScrollableHeight && !m_bForceScrollWas)		// turn last line into view
		{
			m_bForceScrollWas = true;
			m_v2ScrollViewVector.y = calculatedHeight - kScrollableHeight;
		}

		// BeginScrollView returns the position after any user scrolling this frame.
		m_v2ScrollViewVector = GUI.BeginScrollView  (new Rect( kLeft, kTop, kWidth, kScrollableHeight ),
												    m_v2ScrollViewVector, new Rect(0.0f, 0.0f, kTextAreaWidth, totalHeight));
		
		
        GUI.TextArea(new Rect(0.0f, 0.0f, kTextAreaWidth, totalHeight), m_HistoryText );

		GUI.EndScrollView();
			
		// The name lets FocusControl below target this field.
		GUI.SetNextControlName("ConsoleEditor");
		m_sConsoleText = GUI.TextField(new Rect(kLeft, kTop + kScrollableHeight + 2.0f,
			kTextAreaWidth, kTextAreaHeight ), m_sConsoleText);
		
		if (false == m_bSetFocus)
		{
			GUI.FocusControl("ConsoleEditor");
			m_bSetFocus = true;
		}

		// autocompletion hint
		List<string>	hints	= CollectAppropriateCommand( m_sConsoleText );
		// Lists every match in a 200-pixel area just under the input field.
		if (hints != null && hints.Count > 0)
		{
			const float kPartnerAreaHeight = 200.0f;
			// compose lines
			string	textLines		= string.Empty;
			foreach (string sCommand in hints)
			{
				textLines += sCommand + "\n";
			}
	
			GUI.TextArea(new Rect(kLeft, kTop + kScrollableHeight + 2.0f + kTextAreaHeight,
					kTextAreaWidth, kPartnerAreaHeight ), textLines);
		}
    }

    private void OnTimeScale( string in_sConsoleText )
    {
       // For example, "TimeScale 0.5" halves game speed, and 0 stops scaled time.
       float fTimeScale = float.Parse( in_sConsoleText );
       Time.timeScale = fTimeScale;
    }



    private void OnHelpCommand( string in_sConsoleText )
    {
        // Writes each registered name, including "?" and "Help", as its own line.
        IEnumerator    enumerator = m_dicCommandHandlers.Keys.GetEnumerator();
       
        while (enumerator.MoveNext())
        {
            AddTextToHistoryWindow(enumerator.Current as string);
        }
    }

    /// <summary>
    /// Acts as a toggle. When visible, it first submits the current input, even if empty, then
    /// hides. When hidden, it shows the console and refocuses the field.
    /// </summary>
    public void Open()
    {
        if (!m_bHide)
        {
            m_HistoryText += ">> " + m_sConsoleText + "\n";
            AddCommandToHistory(m_sConsoleText);
            OnCommand(m_sConsoleText);
            m_sConsoleText = string.Empty;
            m_bForceScrollWas = false;
        }
        m_bHide = !m_bHide;
        m_sConsoleText = string.Empty;
        if (!m_bHide)
        {
            m_bSetFocus = false;
        }
    }
}
