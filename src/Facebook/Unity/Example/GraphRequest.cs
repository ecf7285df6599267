/*
 * Example menu that sends the path typed in a text field to FB.API as a GET with empty form data
 * when Query is clicked, logging each result.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

namespace Facebook.Unity.Example
{
    internal class GraphRequest : MenuBase
    {
        private string query = "/me?fields=id,first_name";

        protected override void GetGui()
        {
            GUILayout.Label("Pick one below:");

            GUIHorizontal(
                delegate
                {
                    // Immediate-mode GUI returns the edited text each frame, so storing it here
                    // keeps the user's edits.
                    this.query = GUILayout.TextField(this.query);
                },
                delegate
                {
                    if (GUILayout.Button("Query"))
                    {
                        Dictionary<string, string> formData = new Dictionary<string, string>();

                        FB.API(
                            this.query,
                            HttpMethod.GET,
                            (result) =>
                            {
                                this.LogResult(result);
                            },
                            formData);
                    }
                }
            );
        }
    }
}
