/*
 * Checks that a SystemHealthException builds its message from its error code's message format
 * filled with its parameter. It also checks that the message and the inner exception survive a
 * round trip through BinaryFormatter.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace TrackIt.Core.SystemHealth.Tests
{
    /// <summary>
    /// Messages of error codes, and exceptions that cross a BinaryFormatter.
    /// </summary>
    public class ErrorHandlingTests
    {
        [Fact]
        public void AnErrorCodesMessageIsFormattedAndSurvivesSerialization()
        {
            SystemHealthException exception = new SystemHealthException(new InvalidOperationException("inner"), SystemHealthErrorCode.EnableHealthItemError, 7);
            // The parameter 7 fills the code's placeholder, giving a message that ends in ": 7".
            Assert.Equal("Cannot enable or disable the Monitored Item: 7", exception.Message);

            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, exception);
            // Deserialize reads from the current position, so the stream is rewound after
            // Serialize left it at the end.
            stream.Position = 0;
            SystemHealthException copy = (SystemHealthException)formatter.Deserialize(stream);

            Assert.Equal(exception.Message, copy.Message);
            Assert.Equal("inner", copy.InnerException.Message);
        }
    }
}
