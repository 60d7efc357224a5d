/*
 * Holds the fields of the login server's JSON reply, as filled by deserialization.
 */
using System;

namespace cs261launcher
{
    class LoginResponse
    {
        public String Status { get; set; }
        public String ID { get; set; }
        public String Token { get; set; }
        public String Session { get; set; }
    }
}
