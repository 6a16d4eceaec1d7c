/*
 * Builds the updater's feed address and Ed25519 public key, validating both and throwing
 * InvalidOperationException on bad input before returning a configuration. The factory methods
 * pick the production or development feed and key, and each one goes through Create so the same
 * checks apply.
 */
namespace IxdaVia.Windows;

using System;

internal sealed record WindowsUpdateConfiguration(Uri FeedUrl, string PublicEd25519Key)
{
    internal static readonly Uri ProductionFeedUrl = new("https://downloads.example/releases/ixdavia/windows/x64/appcast.xml");
    internal static readonly Uri DevelopmentFeedUrl = new("https://updates.invalid/ixdavia/windows/development/appcast.xml");

    internal const string ProductionPublicKey = "B3me5I6ToHS1ZskByBkOv1HoF5TR9A0cpjeHh8WfYGI=";
    internal const string DevelopmentPublicKey = "11qYAYLef9SzkpJSCF5y63H9rL8wH6BO2l2hK6pH2zc=";

    public static WindowsUpdateConfiguration CreateDefault() => CreateProduction(ProductionPublicKey);

    internal static WindowsUpdateConfiguration CreateDevelopment() => Create(DevelopmentFeedUrl, DevelopmentPublicKey);

    internal static WindowsUpdateConfiguration CreateProduction(string publicKey) => Create(ProductionFeedUrl, publicKey);

    private static WindowsUpdateConfiguration Create(Uri feedUrl, string publicKey)
    {
        if (feedUrl.Scheme != Uri.UriSchemeHttps || !feedUrl.IsAbsoluteUri)
        {
            throw new InvalidOperationException("The IxdaVia update feed must be an absolute HTTPS URL.");
        }

        byte[] keyBytes;

        try
        {
            // A key that is not valid Base64 surfaces as InvalidOperationException, with the
            // FormatException kept as the inner exception.
            keyBytes = Convert.FromBase64String(publicKey);
        }
        catch (FormatException exception)
        {
            throw new InvalidOperationException("The IxdaVia Windows updater public key is missing or malformed.", exception);
        }

        // Ed25519 public keys are exactly 32 bytes, so valid Base64 that decodes to any other
        // length is rejected.
        if (keyBytes.Length != 32)
        {
            throw new InvalidOperationException("The IxdaVia Windows updater public key must contain exactly 32 bytes.");
        }

        // The record keeps the Base64 text, not the decoded bytes.
        return new WindowsUpdateConfiguration(feedUrl, publicKey);
    }
}
