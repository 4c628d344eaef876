/*
 * On Start, creates a separate object carrying ParseInitializeBehaviour with an application ID,
 * then configures the Parse client with that same ID and a server endpoint.
 */
using UnityEngine;
using Parse;

public class ParseInit : MonoBehaviour {

    void Start () {
        ParseInitializeBehaviour parseInit = new GameObject("ParseInitializeBehaviour").AddComponent<ParseInitializeBehaviour>();
        parseInit.applicationID = "YOUR_PARSE_APPLICATION_ID";
        parseInit.dotnetKey = "";

		ParseClient.Initialize(new ParseClient.Configuration {
				WindowsKey = "win_test",
				ApplicationId = "YOUR_PARSE_APPLICATION_ID",
				Server = "https://parse.gamestudio.example/parse/"

		});
    }

}
