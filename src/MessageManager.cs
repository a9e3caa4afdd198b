using TMPro;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JetBrains.Annotations;
using UnityEngine.UI;

public class MessageManager : MonoBehaviour
{
    public static MessageManager instance;
    public GameObject messagePanel;     // Panel pre zobrazenie správ
    public TextMeshProUGUI messageText; // Textová oblasť pre správy
    /// <summary>
    /// Each entry packs text and duration as "text@duration", and DisplayMessages splits them apart
    /// again at the last '@'.
    /// </summary>
    private Queue<string> messageQueue = new Queue<string>(); // Fronta správ
    private bool isDisplayingMessage = false; // Indikátor, či je správa aktívna

    void Awake()
    {
        // Singleton zabezpečí globálnu dostupnosť správ
        if (instance == null)
        {
            instance = this;
            messagePanel.SetActive(false); // Panel začne neaktívny
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Metóda na zaradenie správy do fronty
    public void ShowMessage(string message, float duration = 2f)
    {
        messageQueue.Enqueue(message + "@" + duration);

        // A running loop also drains messages queued meanwhile, so only one coroutine shows
        // messages at a time.
        if (!isDisplayingMessage)
        {
            // Ak aktuálne nie je žiadna správa, spustí sa Coroutine na zobrazovanie správ
            StartCoroutine(DisplayMessages());
        }
    }

    // Coroutine na spracovanie fronty správ
    private IEnumerator DisplayMessages()
    {
        isDisplayingMessage = true;

        // Messages are shown one after another: a 2.5 s entry followed by a 5 s entry keeps the
        // panel up for 7.5 s in total.
        while (messageQueue.Count > 0)
        {
            // Získa ďalšiu správu z fronty
            string entry = messageQueue.Dequeue();
            int at = entry.LastIndexOf('@'); // Trvanie je za posledným '@'
            string[] parts = { entry.Substring(0, at), entry.Substring(at + 1) };

            messageText.text = parts[0];  // Nastaví text správy
            messagePanel.SetActive(true); // Aktivuje panel na zobrazenie správy

            // Čaká na zadanú dĺžku doby, kým skryje panel
            yield return new WaitForSeconds(float.Parse(parts[1])); // Čaká na ľubovoľnú dĺžku doby zobrazenia správy

            messagePanel.SetActive(false); // Skryje panel
        }

        isDisplayingMessage = false; // Ukončí front/queue, ak nie sú žiadne ďalšie správy
    }
    /// <summary>
    /// Waits delayBeforeShowing seconds, then queues the message behind whatever is already
    /// waiting.
    /// </summary>
    private IEnumerator DelayQueueMessage(string message, float delayBeforeShowing)
    {
        yield return new WaitForSeconds(delayBeforeShowing); // Čaká na zadanú dĺžku doby
        MessageManager.instance.ShowMessage(message, 2.5f); // Zobrazenie správy na čas 2,5 sekundy
    }
}
