/*
 * Lazily created singleton that starts the IronSource agent at most once, however many ad formats
 * call startSupersonic. Consent calls go straight to the agent.
 */
using UnityEngine;

internal class CASupersonicManager
{
    private static CASupersonicManager _instance = null;

    bool IsStarted = false;
    bool isInitialized = false;
    private CASupersonicManager()
    {
    }

    public static CASupersonicManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CASupersonicManager();
            }
            return _instance;
        }
    }

    public void startSupersonic(string appKey)
    {
        // The flag is set before the agent calls, so every later call returns at once, even with a
        // different appKey.
        if (!IsStarted)
        {
            IsStarted = true;
            IronSource.Agent.reportAppStarted();
            // Client-side callbacks are configured before the agent's init call.
            IronSourceConfig.Instance.setClientSideCallbacks(true);
            IronSource.Agent.validateIntegration();
            IronSource.Agent.init(appKey);
           
        }
    }

    public void setUserConsent(bool consent)
    {
        IronSource.Agent.setConsent(consent);
    }
}
